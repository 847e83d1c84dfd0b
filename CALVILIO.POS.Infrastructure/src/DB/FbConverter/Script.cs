/*
 * Runs an ordered list of table steps one after another and logs each one, stopping early when the
 * listener reports cancellation.
 */
using System.Collections.Generic;
using System.Linq;
using log4net;
using log4net.Core;

namespace CALVILIO.POS.Infrastructure.DB.FbConverter
{
	public class Script
	{
	    private readonly ILog log = LogManager.GetLogger(typeof(Script));
		private readonly IEnumerable<IStep> steps;
		public Script(IEnumerable<IStep> steps)
		{
			this.steps = steps;
		}

		public IEnumerable<string> Tables
		{
            get
            {
                // This is evaluated lazily over the step list, so each enumeration reads the
                // current steps.
                return steps.Select(x => x.TableName);
            }
		}

		public void Run(DataSyncListener listener)
		{
            foreach (var step in steps)
            {
                // The logged label drops "Step" from the type name, so a SyncStep is logged as
                // "Sync" followed by the table name.
                log.InfoFormat("Ejecutando {0} {1}", step.GetType().Name.Replace("Step", ""), step.TableName);
                step.Execute(listener);
                // This is checked after the step has finished, so a cancelled step still completes
                // and only the later steps are skipped.
                if(listener.IsCancelled()) return;
            }

		}
	}
}
