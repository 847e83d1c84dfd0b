/*
 * Builds the NHibernate session factory for the unit of work. The file-based Configure resolves
 * the file path, loads the file when present, adds the persistence mapping assembly, then
 * delegates to the Configuration-based overload. That overload adjusts the connection string, adds
 * the event listeners and initializes UnitOfWork. The listeners must be in place before
 * BuildSessionFactory, since the factory is built from the configuration at that moment.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml;
using CALVILIO.POS.Infrastructure.Configuration.Impl;
using CALVILIO.Stack.Persistence;
using Microsoft.Data.SqlClient;
using NHibernate.Cfg;
using NHibernate.Event;

namespace CALVILIO.POS.Infrastructure.NHUtils;

public partial class UnitOfWorkConfigurator
{
    public void Configure(string nhibernateConfigurationFile, params IPostLoadEventListener[] postLoadListeners)
    {
        NHibernate.Cfg.Configuration cfg = new NHibernate.Cfg.Configuration();

        // Configuración previa: 1ero el archivo de configuración Nhibernate
        string path = nhibernateConfigurationFile;
        if (!Path.IsPathRooted(path))
        {
            // Relative paths are taken from the application base directory, not the working
            // directory.
            path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, path);
        }

        // A missing file is not an error; the configuration then simply lacks that file's
        // settings.
        if (File.Exists(path))
        {
            // Setting XmlResolver to null stops the reader from resolving external resources such
            // as DTDs.
            cfg.Configure(new XmlTextReader(path) { XmlResolver = null });
        }

        cfg.AddAssembly("CALVILIO.POS.Persistence");

        Configure(cfg, postLoadListeners);
    }

    /// <summary>
    /// Adds the given post-load listeners, the identity-insert and id-keeping replicate listeners and
    /// the offer strategy listener to the configuration, then hands the session factory to the unit of work.
    /// </summary>
    public void Configure(NHibernate.Cfg.Configuration cfg, params IPostLoadEventListener[] postLoadListeners)
    {
        EnsureConnectionStringPersistsSecurityInfo(cfg);

        var listeners = cfg.EventListeners;
        listeners.PostLoadEventListeners = listeners.PostLoadEventListeners.Concat(postLoadListeners).ToArray();
        listeners.PreInsertEventListeners = listeners.PreInsertEventListeners.Concat(new IPreInsertEventListener[] { new EnableIdentityInsertIfRequiredListener() }).ToArray();
        // Replaces the replicate listeners rather than adding to them.
        listeners.ReplicateEventListeners = new IReplicateEventListener[] { new KeepIdReplicateEventListener() };
        var offerListener = new PostCommitUpdateAndDeleteOfferListener();
        listeners.PostCommitUpdateEventListeners = listeners.PostCommitUpdateEventListeners.Concat(new IPostUpdateEventListener[] { offerListener }).ToArray();
        listeners.PostCommitDeleteEventListeners = listeners.PostCommitDeleteEventListeners.Concat(new IPostDeleteEventListener[] { offerListener }).ToArray();

        UnitOfWork.Initialize(cfg.BuildSessionFactory());
    }

    private static void EnsureConnectionStringPersistsSecurityInfo(NHibernate.Cfg.Configuration cfg)
    {
        // With PersistSecurityInfo true, the password stays in the connection string when it is
        // read back from an open connection.
        SqlConnectionStringBuilder scsb = new SqlConnectionStringBuilder(cfg.GetProperty("connection.connection_string"))
        {
            PersistSecurityInfo = true
        };
        cfg.SetProperty("connection.connection_string", scsb.ToString());
    }
}
