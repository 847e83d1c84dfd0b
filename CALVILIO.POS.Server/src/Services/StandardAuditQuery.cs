/*
 * Three IAuditQuery kinds. One is a read-only query with a settable event list, and one is an
 * editable query that starts with an empty name and no events. The third is a read-only query over
 * every AuditEventType member not marked Obsolete, rebuilt by reflection each time Events is read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Bus.Security.DTOs;

namespace CALVILIO.POS.Server.Services
{
	public class StandardAuditQuery : IAuditQuery
	{
		public string Name { get; set; }
		public IEnumerable<AuditEventType> Events { get; set; }
		public bool IsReadOnly { get { return true; } }
	}

	public class CustomAuditQuery : IAuditQuery
	{
		public CustomAuditQuery()
		{
			Name = string.Empty;
			Events = Enumerable.Empty<AuditEventType>();
		}

		public string Name { get; set; }
		public IEnumerable<AuditEventType> Events { get; set; }
		public bool IsReadOnly { get { return false; } }
	}

	public class AllEventsAuditQuery : IAuditQuery
	{
		public string Name { get { return "Todos los eventos"; } }
		public bool IsReadOnly { get { return true; } }
		public IEnumerable<AuditEventType> Events
		{
			get { return GetNonObsoleteEvents().Select(x => (AuditEventType)x); }
		}

		/// <summary>
		/// The enum's members are its public static fields. Each boxed value is unboxed to int,
		/// which requires the enum's underlying type to be int.
		/// </summary>
		private static IEnumerable<int> GetNonObsoleteEvents()
		{
			return typeof (AuditEventType).GetFields(BindingFlags.Public | BindingFlags.Static)
				.Where(f => !f.HasAttribute<ObsoleteAttribute>())
				.Select(f => (int) f.GetValue(null))
				.ToArray();
		}
	}
}
