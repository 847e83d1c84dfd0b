/*
 * Sets up what data loaders need to write to a POS database: a Windsor container of repositories,
 * services and localization, plus a unit-of-work factory configured from HibernateSettings. The
 * constructor saves the global localizer store, builds the container, then configures NHibernate.
 * Dispose undoes these steps, restoring the localizer before releasing the container and the
 * unit-of-work factory. Callers reach repositories and factories through properties that resolve
 * from the container. ColorData is a small name-and-color pair with value equality.
 */
using System;
using System.Drawing;
using CALVILIO.Common.System;
using CALVILIO.Common.System.Impl;
using CALVILIO.POS.ApplicationCore.CastleInstallers;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Domain.Accounting;
using CALVILIO.POS.Domain.Factories;
using CALVILIO.POS.Domain.Factories.Impl;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Infrastructure.Configuration;
using CALVILIO.POS.Infrastructure.NHUtils;
using CALVILIO.POS.Infrastructure.System;
using CALVILIO.POS.Infrastructure.System.Impl;
using CALVILIO.POS.Persistence.Repositories;
using CALVILIO.POS.Persistence.Services;
using CALVILIO.POS.Persistence.Services.Impl;
using CALVILIO.POS.Server.Services;
using Castle.MicroKernel.Registration;
using Castle.Windsor;
using CALVILIO.POS.Domain;
using CALVILIO.Stack.Castle;
using CALVILIO.Stack.Persistence;

namespace CALVILIO.POS.ServerCfgApplication.DataLoaders
{
	/// <summary>
	/// Name/color pair compared by value, so it can serve as a dictionary key or be deduplicated in
	/// sets; because both properties are settable, changing one after the object is in a hashed
	/// collection makes the entry unreachable.
	/// </summary>
	public class ColorData
	{
		#region Constructors
		public ColorData(string name, Color color)
		{
			Name = name;
			Color = color;
		}
		#endregion

		#region Properties
		public string Name { get; set; }
		public Color Color { get; set; }
		#endregion

		#region Equals members
		protected bool Equals(ColorData other)
		{
			// System.Drawing.Color equality also compares whether a color is named, so a ColorData
			// holding Color.Red differs from one holding Color.FromArgb(255, 0, 0).
			return string.Equals(Name, other.Name) && Color.Equals(other.Color);
		}

		public override bool Equals(object obj)
		{
			if (ReferenceEquals(null, obj)) return false;
			if (ReferenceEquals(this, obj)) return true;
			// The exact type match means an instance of a derived class never equals a plain
			// ColorData, even with the same Name and Color.
			if (obj.GetType() != this.GetType()) return false;
			return Equals((ColorData)obj);
		}

		public override int GetHashCode()
		{
			unchecked
			{
				// Uses the same two fields as Equals, so equal pairs hash alike; a null Name
				// contributes 0, and unchecked lets the multiply by 397 wrap instead of throwing.
				return ((Name != null ? Name.GetHashCode() : 0) * 397) ^ Color.GetHashCode();
			}
		}
		#endregion
	}

	public class DataLoaderEnvironment : IDisposable
	{
		private readonly IWindsorContainer container;
		private readonly Func<ILocalizer> originalLocalizerStore;

		/// <summary>
		/// Windsor's default lifestyle is singleton, so each read of these properties returns the
		/// same instance for the life of the container.
		/// </summary>
		public IPrintTemplateRepository PrintTemplateRepository => container.Resolve<IPrintTemplateRepository>();
		public IEscPosTemplateConfigurationRepository TemplateConfigurationRepository => container.Resolve<IEscPosTemplateConfigurationRepository>();
		public IMapDAO MapDAO => container.Resolve<IMapDAO>();
		public ITicketFactory TicketFactory => container.Resolve<ITicketFactory>();

		/// <summary>
		/// Builds the repositories over a unit-of-work factory for the given database (mappings of
		/// CALVILIO.POS.Persistence, as the server uses them) and points Localize at this
		/// container's localizer until Dispose.
		/// </summary>
		public DataLoaderEnvironment(HibernateSettings hibernateSettings)
		{
			// Captured before CreateContainer installs localization, so Dispose can give back
			// whatever localizer was active before this environment existed.
			originalLocalizerStore = Localize.LocalizerStore;
			container = CreateContainer();

			// AddAssembly loads the NHibernate mapping resources embedded in the persistence
			// assembly; the four connection settings come straight from HibernateSettings.
			var cfg = new NHibernate.Cfg.Configuration()
				.SetProperty("connection.driver_class", hibernateSettings.DriverClass)
				.SetProperty("dialect", hibernateSettings.Dialect)
				.SetProperty("connection.connection_string", hibernateSettings.ConnectionString)
				.SetProperty("connection.provider", hibernateSettings.ConnectionProvider)
				.AddAssembly("CALVILIO.POS.Persistence");
			// The resulting factory lives behind static UnitOfWork members (see Dispose), not in a
			// field of this class, so it is shared by the whole process.
			new UnitOfWorkConfigurator().Configure(cfg);
		}

		public void Dispose()
		{
			// Restores the localizer first, before the container that supplied the replacement is
			// disposed.
			Localize.Configure(originalLocalizerStore);
			container.Dispose();
			UnitOfWork.DisposeUnitOfWorkFactory();
		}

		private static IWindsorContainer CreateContainer()
		{
			var container = new WindsorContainer();

			// Added before the registrations so the kernel can consult LogResolver when resolving
			// constructor dependencies of the components below.
			container.Kernel.Resolver.AddSubResolver(new LogResolver());

			container.Register(Component.For<CALVILIO.POS.Persistence.Services.IQueryProvider>().ImplementedBy<QueryProvider>());
			container.Register(Component.For<IFileSystem>().ImplementedBy<FileSystem>());
			container.Register(Component.For<ISystemEnvironment>().ImplementedBy<SystemEnvironment>());
			container.Register(Component.For<ICategoryRepository>().ImplementedBy<NHCategoryRepository>());
			container.Register(Component.For<IKitchenPrintTemplateRepository>().ImplementedBy<NHKitchenPrintTemplateHubRepository>());
			container.Register(Component.For<IFamilyRepository>().ImplementedBy<NHFamilyRepository>());
			container.Register(Component.For<IUserRepository>().ImplementedBy<NHUserRepository>());
			container.Register(Component.For<IPreparationTypeRepository>().ImplementedBy<NHPreparationTypeRepository>());
			container.Register(Component.For<ISupplierRepository>().ImplementedBy<NHSupplierRepository>());
			container.Register(Component.For<ISaleCenterRepository>().ImplementedBy<NHSaleCenterRepository>());
			container.Register(Component.For<IPosGroupRepository>().ImplementedBy<NHPosGroupRepository>());
			container.Register(Component.For<ISaleFormatRepository>().ImplementedBy<NHSaleFormatRepository>());
			container.Register(Component.For<IPosRepository>().ImplementedBy<NHPosRepository>());
			container.Register(Component.For<IPredefinedNoteRepository>().ImplementedBy<NHPredefinedNoteRepository>());
			container.Register(Component.For<IVatRepository>().ImplementedBy<NHVatRepository>());
			container.Register(Component.For<ICompanyRepository>().ImplementedBy<NHCompanyRepository>());
			container.Register(Component.For<IPaymentMethodRepository>().ImplementedBy<NHPaymentMethodRepository>());
			container.Register(Component.For<ITicketRepository>().ImplementedBy<NHTicketRepository>());
			container.Register(Component.For<IPrintTemplateRepository>().ImplementedBy<NHPrintTemplateRepository>());
			container.Register(Component.For<IEscPosTemplateConfigurationRepository>().ImplementedBy<XmlEscPosTemplateConfigurationRepository>());
			container.Register(Component.For<IRdlBodyRepository>().ImplementedBy<RdlBodyRepository>());
			container.Register(Component.For<IPriceListRepository>().ImplementedBy<NHPriceListRepository>());
			container.Register(Component.For<ITicketFactory>().ImplementedBy<TicketFactory>());
			container.Register(Component.For<ICustomerRepository>().ImplementedBy<NHCustomerRepository>());
			container.Register(Component.For<IEmailingRepository>().ImplementedBy<NHEmailingRepository>());
			container.Register(Component.For<IImageDAO>().ImplementedBy<NHImageDAO>());
			container.Register(Component.For<IMapDAO>().ImplementedBy<NHMapDAO>());
			container.Register(Component.For<IMajorGroupRepository>().ImplementedBy<NHMajorGroupRepository>());
			container.Register(Component.For<IUserProfileRepository>().ImplementedBy<NHUserProfileRepository>());
			container.Register(Component.For<ICustomPermissionRepository>().ImplementedBy<NHCustomPermissionRepository>());

			// Localization comes from an installer rather than a single registration, and it is
			// the step that the constructor's saved localizer store guards against.
			container.Install(
				new LocalizationInstaller());

			return container;
		}
	}
}
