/*
 * Collects installation, reseller, customer and license data into an indented UTF-8 XML document
 * rooted at CustomerConnection. It can also return that document encrypted as Base64 text.
 * GetXmlInformation writes the root's children in a fixed order: installation date, version,
 * product name, an optional reseller code, the Customer block and then the Licenses block.
 * GetEncryptedInformation builds the same XML and hands it to the crypto provider.
 */
using CALVILIO.POS.Domain.Repositories;
using System.Text;
using System.Xml;
using CALVILIO.POS.Infrastructure.Configuration;
using CALVILIO.POS.Infrastructure.Crypto;
using CALVILIO.POS.Infrastructure.System;
using CALVILIO.POS.Licensing;

namespace CALVILIO.POS.Server.Services.Impl;

public class ContractInformationProvider: IContractInformationProvider
{
 private readonly ISystemEnvironment systemEnvironment;
 private readonly ICompanyRepository companyRepository;
 private readonly IAgoraCryptoServiceProvider cryptoProvider;
 private readonly LicenseContainer licenseContainer;
 private readonly IObjectPersister<ResellerSettings> resellerSettingsStore;

 public ContractInformationProvider(ISystemEnvironment systemEnvironment, ICompanyRepository companyRepository,
  IAgoraCryptoServiceProvider cryptoProvider, LicenseContainer licenseContainer,
  IObjectPersister<ResellerSettings> resellerSettingsStore)
 {
  this.licenseContainer = licenseContainer;
  this.resellerSettingsStore = resellerSettingsStore;
  this.cryptoProvider = cryptoProvider;
  this.companyRepository = companyRepository;
  this.systemEnvironment = systemEnvironment;
 }

 /// <summary>
 /// Both encryption and Base64 encoding are done by the crypto provider. This method only supplies
 /// the XML text.
 /// </summary>
 public string GetEncryptedInformation()
 {
  var xmlInfo = GetXmlInformation();
  
  return cryptoProvider.EncryptTextToBase64(xmlInfo);
 }

 public string GetXmlInformation()
 {
  // UTF8Encoding(false) writes no byte-order mark, so the string decoded from the stream has no
  // leading BOM character.
  using (MemoryStream stream = new MemoryStream())
  using (XmlTextWriter writer = new XmlTextWriter(stream, new UTF8Encoding(false)))
  {
   writer.Formatting = Formatting.Indented;
   writer.WriteStartElement("CustomerConnection");

   // The date is written as day/month/year followed by 24-hour time with seconds.
   WriteElement(writer, "InstallationDate", licenseContainer.InstallationDate.ToString("dd/MM/yyyy HH:mm:ss"));
   WriteElement(writer, "Version", systemEnvironment.ApplicationVersion);
   WriteElement(writer, "Application", systemEnvironment.ProductName);

   WriteReseller(writer);
   WriteCustomerElement(writer);
   WriteLicensesElement(writer);

   writer.WriteEndElement();

   // The writer must be flushed before the stream is read. Otherwise buffered output would be
   // missing from the returned text.
   writer.Flush();

   return Encoding.UTF8.GetString(stream.ToArray());
  }
 }

 private void WriteReseller(XmlTextWriter writer)
 {
  var resellerSettings = resellerSettingsStore.Load();
  // When no reseller code is set, no ResellerCode element is written, not even an empty one.
  if (string.IsNullOrEmpty(resellerSettings.ResellerCode))
  {
   return;
  }
  
  WriteElement(writer, "ResellerCode", resellerSettings.ResellerCode);
 }

 private void WriteLicensesElement(XmlWriter writer)
 {
  writer.WriteStartElement("Licenses");
  // Demo licenses are skipped. The projection to anonymous objects lets Distinct compare machine
  // and serial by value. Two valid licenses with the same machine and serial therefore produce a
  // single License element.
  foreach (var license in licenseContainer.GetValidLicenses().Where(l => !l.IsDemo).Select(x => new { ID = x.Machine, KEY = x.Serial }).Distinct())
  {
   writer.WriteStartElement("License");
   writer.WriteAttributeString("machineId", license.ID);
   writer.WriteAttributeString("key", license.KEY);
   writer.WriteEndElement();        
  }
  writer.WriteEndElement();
 }

 private void WriteCustomerElement(XmlWriter writer)
 {
  var company = companyRepository.Get();
  
  writer.WriteStartElement("Customer");
  
  WriteElement(writer, "Name", company.FiscalName);
  WriteElement(writer, "BusinessName", company.BusinessName);
  WriteElement(writer, "Cif", company.Cif);
  WriteElement(writer, "Phone", company.Telephone);
  WriteElement(writer, "Email", company.Email);
  WriteElement(writer, "Web", company.Web);

  WriteElement(writer, "Address", company.Address.Street);
  WriteElement(writer, "City", company.Address.City);
  WriteElement(writer, "Region", company.Address.Region);
  WriteElement(writer, "ZipCode", company.Address.ZipCode);
  WriteElement(writer, "Contact", company.Contact);
  
  writer.WriteEndElement();
 }
 
 /// <summary>
 /// WriteString escapes XML special characters in the value. Each field becomes one element that
 /// holds only text.
 /// </summary>
 private static void WriteElement(XmlWriter writer, string elementName, string elementValue)
 {
  writer.WriteStartElement(elementName);
  writer.WriteString(elementValue);
  writer.WriteEndElement();
 }
}   
