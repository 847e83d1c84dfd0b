namespace CALVILIO.POS.Licensing.Impl
{
	using System.IO;
	using System.Linq;
	using CALVILIO.Common.System;
	using CALVILIO.Common.Extensions;
	using POS.Common.Exceptions;

	/// <summary>
	/// Recupera las licencias que se encuentra en la aplicación
	/// </summary>
	public class LocalLicenseStore : ILocalLicenseStore
	{
		#region Attributes
		private readonly ILicensingEnvironment environment;
		private readonly IFileSystem fileSystem;
		#endregion

		#region Constructors
		public LocalLicenseStore(ILicensingEnvironment environment, IFileSystem fileSystem)
		{
			this.environment = environment;
			this.fileSystem = fileSystem;
		}
		#endregion

		#region ILocalLicenseStore Memebers
		/// <summary>
		/// Recupera todas las licencias guardadas en el directorio indicado
		/// </summary>
		/// <returns>Todas las licencias presentes</returns>
		public LicenseContent[] GetAll()
		{
			string applicationPath = this.environment.ApplicationLocation;
			return this.GetAll(applicationPath);
		}

		/// <summary>
		/// Recupera todas las licencias guardadas en el directorio indicado
		/// </summary>
		/// <param name="applicationPath">El directorio a buscar</param>
		/// <returns>Todas las licencias presentes</returns>
		private LicenseContent[] GetAll(string applicationPath)
		{
			// Only files named lic_*.xml or mod_*.xml directly in the application folder are read;
			// any other file there is ignored.
			var licenseFiles = this.fileSystem.GetDirectoryFiles(applicationPath, "{0}_*.xml".F(GetFilePrefix(false)));
			var moduleFiles = this.fileSystem.GetDirectoryFiles(applicationPath, "{0}_*.xml".F(GetFilePrefix(true)));

			// Union removes a path returned by both searches, so a single file is never parsed
			// twice.
			return licenseFiles
				.Union(moduleFiles)
				.Select(file =>
				{
					try
					{
						return LicenseContent.CreateFromXml(this.fileSystem.ReadAllText(file));
					}
					catch (System.Xml.XmlException ex)
					{
						// A malformed file aborts the whole read rather than being skipped, so one
						// damaged file blocks every licence.
						throw new LicenseException(
							"El archivo de licencia " + Path.GetFileName(file) + " está dañado. Contacte con su distribuidor para eliminarlo y reactivar la licencia.\r\n" +
							"Error: " + ex.Message, ex);
					}
				})
				.ToArray();
		}

		/// <summary>
		/// Guarda una licencia respetando su nomenclatura y donde debe
		/// </summary>
		/// <param name="content">La licencia</param>
		public void Add(LicenseContent content)
		{
			this.WriteLicenseContent(content);
		}
		#endregion

		#region Private Methods
		private void WriteLicenseContent(LicenseContent content)
		{
			// Modules and bundles share the "mod" prefix; this must stay in step with the two
			// patterns GetAll searches, or saved licences stop being found.
			var path = this.GetPathFromSerial(content.Serial, content.IsModule || content.IsBundle);
			
			// An empty value is rejected before writing, so no zero-length licence file is created
			// to break a later read.
			CALVILIO.Common.DBC.Check.Require(!string.IsNullOrEmpty(content.Value), $"Se ha intentando guardar una licencia sin contenido. Serial: {content.Serial}. Path: {path}.");
			
			// One file per serial: saving the same serial again overwrites the previous file.
			this.fileSystem.WriteAllText(path, content.Value);
		}

		private string GetPathFromSerial(string serial, bool isModule)
		{
			return Path.Combine(this.environment.ApplicationLocation, GetFilePrefix(isModule) + "_" + serial + ".xml");
		}

		private static string GetFilePrefix(bool isModule)
		{
			return isModule ? "mod" : "lic";
		}
		#endregion
	}
}
