/*
 * Builds a JSON snapshot of each digital menu from the repositories and POSTs it to the SmartMenu
 * URLs stored in the server settings. The snapshot covers company and licence data, categories and
 * subcategories, products and menus with prices per price list, notes, allergens, tags and
 * translations. PublishAll runs Publish, which calls CreateDigitalMenus; that loads the shared
 * data once and passes it to the static CreateDigitalMenu for each menu. Submit then serializes
 * the result, gzips large bodies and sends them through CreateRequest and ReadResponse on one
 * shared static HttpClient. Outcomes are stored in publishStatus, and ExtractResources reuses the
 * same DTO building to list translatable texts.
 */
using System.Diagnostics;
using System.Net.Http.Headers;
using System.Reflection;
using System.Text;
using CALVILIO.Common;
using CALVILIO.Common.DBC;
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Bus.Common.DTOs;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Licensing;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Infrastructure.Configuration;
using CALVILIO.POS.Infrastructure.Http;
using CALVILIO.POS.Infrastructure.System;
using CALVILIO.POS.Licensing;
using IMachineIdGenerator = CALVILIO.POS.Licensing.IMachineIdGenerator;
using CALVILIO.POS.Server.Handlers.SystemManagement.DigitalMenuResources;
using CALVILIO.POS.Server.Services;
using CALVILIO.POS.Server.SmartMenu.DTOs;
using log4net;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Company = CALVILIO.POS.Domain.Restaurant.Company;
using System.Net.Http;

namespace CALVILIO.POS.Server.SmartMenu.Impl;

public class SmartMenuService : ISmartMenuService
{
    /// <summary>
    /// Property names that ReadResponse and Publish read from a JSON error body. "message" becomes
    /// the exception text. "details.failureCode" and "details.id" are read by Publish's error
    /// callback.
    /// </summary>
    public static class ServerErrorFields
    {
        public const string MESSAGE = "message";
        public const string DETAILS = "details";
        public const string DETAILS_FAILURECODE = "failureCode";
        public const string DETAILS_ID = "id";
    }

    /// <summary>
    /// Numeric values found in "details.failureCode" of a server error body. In this class only
    /// INVALID_MACHINE_ID triggers an action, in Publish.
    /// </summary>
    public static class FailureCode
    {
        public const int UNKNOWN = 0;
        public const int INVALID_MACHINE_ID = 1;
        public const int INVALID_TOKEN = 2;
        public const int PREVIEW_NOT_FOUND = 3;
        public const int DIGITAL_CARD_NOT_FOUND = 4;
        public const int PRODUCT_NOT_FOUND = 5;
    }

    private readonly IObjectPersister<ServerSettings> settingsStore;
    private readonly IMachineIdGenerator machineIdGenerator;
    private readonly LicenseContainer licenseContainer;
    private readonly ISystemEnvironment systemEnvironment;
    private readonly ICompanyRepository companyRepository;
    private readonly IAllergenRepository allergenRepository;
    private readonly IProductTagRepository tagRepository;
    private readonly IImageDAO imageDAO;
    private readonly IDisplayOrderService displayService;
    private readonly IProductDataSheetProvider dataSheetProvider;
    private readonly ISaleFormatRepository saleFormatRepository;
    private readonly IDigitalMenuRepository digitalMenuRepository;
    private readonly IDigitalMenuItemTextualInfoRepository textualInfoRepository;
    private readonly ILog log;
    private readonly IDigitalMenuResourcesRepository resourcesRepository;
    private readonly ICategoryDataSheetProvider categoryDataSheetProvider;
    private readonly ICategoryRepository categoryRepository;
    private readonly IPredefinedNoteRepository predefinedNoteRepository;
    private readonly ITelemetry telemetry;
    /// <summary>
    /// Status of the last PublishAll run, read through PublishStatus. It starts as Empty and is
    /// replaced with a new value at each phase (start, success, error) rather than changed in
    /// place.
    /// </summary>
    private SmartMenuPublishStatus publishStatus;

    /// <summary>
    /// One client shared by every instance and every request. Both Submit and the SetOwner calls
    /// reach it through ReadResponse's synchronous Send.
    /// </summary>
    private static readonly HttpClient httpClient = HttpClientFactory.Create(x =>
    {
        x.Timeout = TimeSpan.FromMinutes(30); // timeout de 30 min. Esto es necesario cuando la carta digital tiene imágenes
    });

    /// <summary>
    /// Serializes with camelCase property names and indentation. Submit uses it for the request
    /// body and CompressBody uses it for the compressed wrapper, so both share the same naming.
    /// </summary>
    protected string ToJson(object data)
    {
        return JsonConvert.SerializeObject(data, new JsonSerializerSettings
                                                 {
                                                     Formatting = Formatting.Indented,
                                                     ContractResolver = new Newtonsoft.Json.Serialization.DefaultContractResolver
                                                                        {
                                                                            NamingStrategy = new Newtonsoft.Json.Serialization.CamelCaseNamingStrategy()
                                                                        }
                                                 });
    }

    /// <summary>
    /// Envía una datos a la url indicada y devuelve la respuesta o lanza una excepción si se produjo algún error
    /// </summary>
    /// <param name="bytesSent"> Número de bytes enviados en formato UTF8</param>
    /// <exception cref="System.InvalidOperationException"></exception>
    protected virtual JObject Submit(string submitUrl, object body, out int bytesSent, Action<JObject> onServerError = null)
    {
        // Any failure leaves this method as an InvalidOperationException. If the body is too large
        // it is compressed before it is turned into the UTF-8 bytes that are sent.
        try
        {
            string jsonData = ToJson(body);

            // The threshold compares the string's character count, not its UTF-8 byte count. For
            // example, a 5000-character JSON body is compressed, while a 4000-character body full
            // of accented letters is sent as is, even though it is over 4096 bytes.
            if (jsonData.Length > 4096)
            {
                log.DebugFormat("""Comprimiendo petición a SmartMenu porque tenía {0} bytes""", jsonData.Length);
                jsonData = CompressBody(jsonData);
            }

            var utf8BodyBytes = Encoding.UTF8.GetBytes(jsonData);

            // The count is taken after any compression, so it is the size that actually goes over
            // the wire. This is the figure Publish reports to telemetry. A non-ASCII character
            // such as "é" counts as 2 bytes.
            bytesSent = utf8BodyBytes.Length;

            using HttpRequestMessage request = CreateRequest(submitUrl, utf8BodyBytes);
            return ReadResponse(request, onServerError);
        }
        catch (InvalidOperationException)
        {
            // Exceptions from ReadResponse are rethrown unchanged, so the server's own message
            // reaches the caller without being wrapped a second time.
            throw;
        }
        catch (Exception ex)
        {
            // Every other error (serialization, compression, transport) is wrapped, so callers
            // only need to catch InvalidOperationException.
            throw new InvalidOperationException($"""No ha sido posible procesar la petición a SmartMenu: {ex.Message}""", ex);
        }
    }

    /// <summary>
    /// Turns the JSON text into UTF-8 gzip bytes, encodes them as base64 and wraps the result in a
    /// CompressedPayload serialized as JSON. Submit then sends that wrapper instead of the original
    /// body.
    /// </summary>
    private string CompressBody(string originalBody)
    {
        using var memoryStream = new MemoryStream();
        // The writer and the GZipStream are disposed inside this statement, before ToArray runs.
        // The gzip stream writes its final block only on dispose, so reading the buffer any
        // earlier would give truncated gzip data.
        using (var gzip = new System.IO.Compression.GZipStream(memoryStream, System.IO.Compression.CompressionMode.Compress)) { using (var writer = new StreamWriter(gzip, Encoding.UTF8)) { writer.Write(originalBody); } }

        // Leemos como string AQUÍ ya que ahora sí podemos acceder a toArray fuera del gzip
        var compressedBody = Convert.ToBase64String(memoryStream.ToArray());
        return ToJson(new CompressedPayload<string>(compressedBody));
    }

    /// <summary>
    /// Builds a POST with the given raw bytes as the body, a JSON content type with UTF-8 charset,
    /// and a JSON Accept header. The caller owns the returned message and disposes it with a using
    /// declaration. The SetOwner methods pass an empty byte array as the body.
    /// </summary>
    private HttpRequestMessage CreateRequest(string submitUrl, byte[] utf8BodyBytes)
    {
        log.DebugFormat("Se enviará una petición a SmartMenu {0} con {1} bytes", submitUrl, utf8BodyBytes.Length);

        var request = new HttpRequestMessage(HttpMethod.Post, submitUrl);
        request.Content = new ByteArrayContent(utf8BodyBytes);

        request.Content.Headers.ContentType = new MediaTypeHeaderValue("application/json") { CharSet = "utf-8" };
        request.Headers.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));

        return request;
    }

    /// <summary>
    /// Sends the request synchronously and reads the whole body as text. StreamReader is told to
    /// detect the encoding from a byte-order mark and otherwise uses UTF-8. A success status
    /// returns the parsed object. Any other status is treated as a JSON error body.
    /// </summary>
    private JObject ReadResponse(HttpRequestMessage request, Action<JObject> onServerError = null)
    {
        try
        {
            using var response = httpClient.Send(request);
            string responseBody;
            var contentStream = response.Content.ReadAsStream();

            using (var readerBytes = new StreamReader(contentStream, true))
            {
                responseBody = readerBytes.ReadToEnd();
            }

            log.DebugFormat("Recibida respuesta de Smartmenu: {0}", responseBody);

            if (response.IsSuccessStatusCode)
                return JsonConvert.DeserializeObject<JObject>(responseBody);

            // A non-JSON error body makes Parse throw. That exception is caught below and wrapped
            // with the generic message, and the callback is not called.
            var serverError = JObject.Parse(responseBody);

            // The callback runs before the exception is thrown, so whatever it changes stays in
            // place even though the request failed. If the callback throws something other than
            // InvalidOperationException, that exception is wrapped by the catch below.
            onServerError?.Invoke(serverError);

            // When the body has no "message" property, the text is built from the status line and
            // the raw body, for example "…: 500 Internal Server Error. {…}".
            throw new InvalidOperationException(serverError[ServerErrorFields.MESSAGE]?.Value<string>() ?? $"""No ha sido posible procesar la petición a SmartMenu: {(int)response.StatusCode} {response.ReasonPhrase}. {responseBody}""");
        }
        catch (InvalidOperationException)
        {
            throw;
        }
        catch (Exception ex)
        {
            throw new InvalidOperationException($"""No ha sido posible procesar la petición a SmartMenu: {ex.Message}"""
                                              , ex);
        }
    }

    /// <summary>
    /// Only stores the dependencies. No repository or network call happens until a publish or
    /// extract method runs.
    /// </summary>
    public SmartMenuService(IMachineIdGenerator machineIdGenerator
                          , LicenseContainer licenseContainer
                          , ISystemEnvironment systemEnvironment
                          , IObjectPersister<ServerSettings> settingsStore
                          , ICompanyRepository companyRepository
                          , IAllergenRepository allergenRepository
                          , IImageDAO imageDAO
                          , IDisplayOrderService displayService
                          , IProductDataSheetProvider dataSheetProvider
                          , ISaleFormatRepository saleFormatRepository
                          , IDigitalMenuRepository digitalMenuRepository
                          , ILog log
                          , IDigitalMenuItemTextualInfoRepository textualInfoRepository
                          , IDigitalMenuResourcesRepository resourcesRepository
                          , ICategoryRepository categoryRepository
                          , IProductTagRepository tagRepository
                          , IPredefinedNoteRepository predefinedNoteRepository
                          , ICategoryDataSheetProvider categoryDataSheetProvider
                          , ITelemetry telemetry)
    {
        this.machineIdGenerator = machineIdGenerator;
        this.licenseContainer = licenseContainer;
        this.systemEnvironment = systemEnvironment;
        this.settingsStore = settingsStore;
        this.companyRepository = companyRepository;
        this.allergenRepository = allergenRepository;
        this.imageDAO = imageDAO;
        this.displayService = displayService;
        this.dataSheetProvider = dataSheetProvider;
        this.saleFormatRepository = saleFormatRepository;
        this.digitalMenuRepository = digitalMenuRepository;
        this.log = log;
        this.textualInfoRepository = textualInfoRepository;
        this.resourcesRepository = resourcesRepository;
        this.categoryRepository = categoryRepository;
        this.tagRepository = tagRepository;
        this.predefinedNoteRepository = predefinedNoteRepository;
        this.categoryDataSheetProvider = categoryDataSheetProvider;
        this.telemetry = telemetry;
        publishStatus = SmartMenuPublishStatus.Empty();
    }

    /// <summary>
    /// Publishes every licensed menu in one request and records the outcome in publishStatus
    /// instead of throwing. Callers learn about failures only through PublishStatus. When no menu
    /// is licensed, nothing is sent and the status still ends as success.
    /// </summary>
    public void PublishAll()
    {
        try
        {
            publishStatus = SmartMenuPublishStatus.StartPublish();
            var menusToSend = digitalMenuRepository
                              .FindAllLicensed()
                              .ToArray();

            if (menusToSend.Any())
                Publish(menusToSend);

            publishStatus = SmartMenuPublishStatus.PublishSuccess();
        }
        catch (Exception e)
        {
            log.Error("Error al enviar las cartas digitales", e);
            publishStatus = SmartMenuPublishStatus.PublishError(e.Message);
        }
    }

    /// <summary>
    /// Returns whichever status object PublishAll stored last. This is Empty if PublishAll has
    /// never run.
    /// </summary>
    public SmartMenuPublishStatus PublishStatus { get { return publishStatus; } }

    /// <summary>
    /// Logs the count and the comma-joined names of the menus about to be sent.
    /// </summary>
    private void LogDataToSend(DigitalMenu[] menusToSend)
    {
        log.InfoFormat("Se enviarán los siguientes {0} menús: {1}", menusToSend.Length, string.Join(",", menusToSend.Select(x => x.Name).ToArray()));
    }

    /// <summary>
    /// Sends all given menus as one JSON array to the submit URL. If Submit throws, the telemetry
    /// line below is skipped, so only successful uploads are reported. The elapsed time covers both
    /// building the DTOs and the HTTP round trip.
    /// </summary>
    private void Publish(DigitalMenu[] digitalMenus)
    {
        LogDataToSend(digitalMenus);
        
        var sw = Stopwatch.StartNew();
        var smartMenus = CreateDigitalMenus(digitalMenus);

        var settings = settingsStore.Load();
        var json = Submit(settings.SmartMenuSubmitUrl
                        , smartMenus
                        , out var bytesSent
                        , error =>
                          {
                              // The error callback expects a "details" object with "failureCode"
                              // and "id". The id is matched against the GlobalId of the menus that
                              // were sent.
                              var details = error[ServerErrorFields.DETAILS];
                              int failureCode = details.Value<int>(ServerErrorFields.DETAILS_FAILURECODE);
                              string globalId = details.Value<string>(ServerErrorFields.DETAILS_ID);

                              // When the server rejects the machine id, the owner of the matching
                              // menu is overwritten with a fixed marker text. Single requires
                              // exactly one sent menu to have that GlobalId. The exception that
                              // follows still makes PublishAll record an error.
                              if (failureCode == FailureCode.INVALID_MACHINE_ID)
                                  digitalMenus.Single(x => x.GlobalId == globalId).SetOwnerMachineId("rejected by server");
                          });
        
        telemetry.SmartMenuUpload(bytesSent, sw.ElapsedMilliseconds);
    }

    /// <summary>
    /// Builds the DTO for one menu and sends it on its own, not inside an array, to the preview
    /// URL. The id that the server returns is handed back through previewId, so the response must
    /// contain a "previewId" property.
    /// </summary>
    public void PublishPreview(DigitalMenu digitalMenu, out string previewId)
    {
        log.InfoFormat("Se enviará un preview para el menú {0}", digitalMenu.Name);

        var smartMenu = CreateDigitalMenus(new[] { digitalMenu }).Single();
        var settings = settingsStore.Load();
        var json = Submit(settings.SmartMenuSubmitPreviewUrl, smartMenu, out _);

        previewId = json["previewId"].ToString();
    }

    /// <summary>
    /// Gives the menu the current machine id, then tells the server about the new owner with an
    /// empty POST. The menu's GlobalId and the new owner id go into the URL. The response body is
    /// only used to detect errors.
    /// </summary>
    public void SetOwner(DigitalMenu menu)
    {
        menu.SetOwnerMachineId(machineIdGenerator.Generate());
        log.InfoFormat("Reasignando carta digital {0} a {1}", menu, menu.OwnerMachineId);

        var settings = settingsStore.Load();
        using var request = CreateRequest(settings.GetSmartMenuSetDigitalMenuOwnerUrl(menu.GlobalId, menu.OwnerMachineId), global::System.Text.Encoding.UTF8.GetBytes(""));
        ReadResponse(request);
    }

    /// <summary>
    /// Sends the workplace's GlobalId with the current machine id to the server. The workplace
    /// object itself is not changed. Generate is called separately for the log line and for the
    /// URL.
    /// </summary>
    public void SetOwner(Workplace workplace)
    {
        log.InfoFormat("Reasignando local a {0}", machineIdGenerator.Generate());

        var settings = settingsStore.Load();
        using var request = CreateRequest(settings.GetSmartMenuSetWorkplaceOwnerUrl(workplace.GlobalId, machineIdGenerator.Generate()), global::System.Text.Encoding.UTF8.GetBytes(""));
        ReadResponse(request);
    }

    /// <summary>
    /// Uses FindAll, not FindAllLicensed, so the texts of unlicensed menus are included as well.
    /// </summary>
    public IEnumerable<string> ExtractAllResources()
    {
        var menus = digitalMenuRepository.FindAll().ToArray();
        return ExtractResources(menus);
    }

    /// <summary>
    /// Builds the same DTOs that would be sent, including images and data sheets, and collects
    /// their distinct non-empty texts. The Languages and Resources properties are ignored by the
    /// reflection walk, so translations already attached do not feed back into the list.
    /// </summary>
    public IEnumerable<string> ExtractResources(DigitalMenu[] menus)
    {
        return CreateDigitalMenus(menus)
              .SelectMany(ExtractResourcesByReflection)
              .Distinct().ToArray();
    }

    /// <summary>
    /// Loads the data shared by all menus once per call: sender, allergens, tags, translation
    /// resources and notes. Sale formats are queried per menu. Repository and provider access is
    /// passed in as delegates, so the static CreateDigitalMenu needs no service instance. ToArray
    /// forces all queries to run during this call.
    /// </summary>
    private DigitalMenuSMDTO[] CreateDigitalMenus(DigitalMenu[] digitalMenus)
    {
        var sender = CreateSender();
        var allergens = CreateAllergens();
        var productTags = CreateProductTags();
        var resources = resourcesRepository.Get();
        var predefinedNotes = predefinedNoteRepository.FindForDigitalMenu().ToArray();
        return digitalMenus
              .Select(m => CreateDigitalMenu(m
                                           , sender
                                           , productTags
                                           , allergens
                                           , saleFormatRepository.FindByDigitalMenu(m).ToArray()
                                           , predefinedNotes
                                           , resources
                                           , categoryId => categoryRepository.FindChildren(categoryId)
                                           , (groupId, items) => displayService.SortCategoryProducts(groupId, items)
                                           , dataSheetProvider.GetDataSheets
                                           , ids => textualInfoRepository.FindAllBy<CALVILIO.POS.Domain.Catalogue.Category>(ids)
                                           , ids => textualInfoRepository.FindAllBy<CALVILIO.POS.Domain.Catalogue.Product>(ids)
                                           , ids => textualInfoRepository.FindAllBy<CALVILIO.POS.Domain.Catalogue.Menu>(ids)
                                           , categoryDataSheetProvider.GetDataSheets))
              .ToArray();
    }

    /// <summary>
    /// Collects the menu's categories and their direct subcategories, orders the children of each
    /// category, then builds the price list, category, product and note DTOs. The menu's own
    /// settings are copied afterwards. AddTranslations must run last, because it reads the texts of
    /// the finished DTO, and strings added after it would get no translations.
    /// </summary>
    public static DigitalMenuSMDTO CreateDigitalMenu(DigitalMenu menu
                                                   , SenderSMDTO sender
                                                   , ProductTagSMDTO[] productTags
                                                   , AllergenSMDTO[] allergens
                                                   , SaleFormat[] saleFormats
                                                   , PredefinedNote[] predefinedNotes
                                                   , DigitalMenuResources resources
                                                   , Func<int, IEnumerable<Category>> getSubCategories
                                                   , Func<int, IEnumerable<IWithIdentity>, IEnumerable<IWithIdentity>> sortProductsByCategory
                                                   , Func<int[], ProductDataSheetDTO[]> getProductDataSheets
                                                   , Func<int[], IEnumerable<DigitalMenuItemTextualInfo>> getExtraInfoByCategories
                                                   , Func<int[], IEnumerable<DigitalMenuItemTextualInfo>> getExtraInfoByProducts
                                                   , Func<int[], IEnumerable<DigitalMenuItemTextualInfo>> getExtraInfoByMenus
                                                   , Func<int[], CategoryDataSheetDTO[]> getCategoryDataSheets)
    {
        var digitalMenuPriceLists = GetDigitalMenuPriceLists(menu);
        var categories = GetDigitalMenuCategories(menu, saleFormats);
        var subCategoriesByCategory = GetSubCategoriesByCategory(categories, getSubCategories);
        // Subcategories are added so that each one also gets its own entry with ordered children.
        // Only one level is fetched: children of a subcategory get no entries of their own.
        // Distinct removes a subcategory that is also listed directly.
        var allCategories = categories.Concat(subCategoriesByCategory.SelectMany(x => x.Value)).Distinct().ToArray();

        var sortedSaleFormatsByCategory = SortProductIdsByCategory(saleFormats
          , allCategories
          , subCategoriesByCategory
          , sortProductsByCategory);

        #region Crear los DTOs
        var priceLists = CreatePriceLists(digitalMenuPriceLists);
        var categoryDtos = CreateCategories(menu, sortedSaleFormatsByCategory, getExtraInfoByCategories, getCategoryDataSheets);
        var allProducts = CreateProducts(saleFormats
        , digitalMenuPriceLists
        , predefinedNotes
        , sortedSaleFormatsByCategory
        , getProductDataSheets
        , getExtraInfoByProducts
        , getExtraInfoByMenus);
        // Notes are built from the product DTOs, so only notes that some product references are
        // sent.
        var predefinedNotesDtos = CreateNotes(allProducts, predefinedNotes);
        #endregion

        var result = new DigitalMenuSMDTO
        {
            Version = 13,
            Sender = sender,
            Name = menu.Name,
            Id = menu.GlobalId,
            Token = menu.Token
        };
        // Colours are sent as "#RRGGBB" in upper-case hex, and alpha is dropped. For example,
        // R=255, G=128, B=0 becomes "#FF8000".
        result.Color = $"#{menu.Color.R:X2}{menu.Color.G:X2}{menu.Color.B:X2}";
        result.BackColor = $"#{menu.BackColor.R:X2}{menu.BackColor.G:X2}{menu.BackColor.B:X2}";
        result.FooterText = menu.FooterText;
        result.Description = menu.Description;
        result.HeaderImage = menu.HeaderImage;
        result.PriceLists = priceLists;
        result.ProductTags = productTags;
        result.Allergens = allergens;
        result.Notes = predefinedNotesDtos;
        result.Categories = categoryDtos;
        result.Products = allProducts;
        result.ShowAllergens = menu.ShowAllergens;
        result.ShowAddins = menu.ShowAddins;
        result.PaymentConfirmationText = menu.PaymentConfirmationText;
        // When no category is suggested, SuggestedCategory is Category.Null and its Id is sent.
        result.SuggestedCategoryId = menu.SuggestedCategory.Id;
        result.SuggestedCategoryInfoText = menu.SuggestedCategoryInfoText;
        result.TermsAndConditions = menu.TermsAndConditions;
        result.CSSContent = menu.CSSContent;
        // Only an empty string is replaced by "EUR". A null ISO code is passed through unchanged.
        result.ISOCode = menu.ISOCode == string.Empty ? "EUR" : menu.ISOCode;
        AddTranslations(result, resources);

        return result;
    }

    /// <summary>
    /// The reference language comes first, followed by the codes of the other languages. The
    /// resources map is keyed by the original text and built only for strings that actually occur
    /// in this menu's DTO. ToDictionary needs each text to be unique in what GetItems returns.
    /// </summary>
    private static void AddTranslations(DigitalMenuSMDTO menu, DigitalMenuResources resources)
    {
        var languageCodes = new[] { resources.ReferenceLanguageCode }.Concat(resources.GetLanguageCodes()).ToArray();
        var resourcesToTranslate = ExtractResourcesByReflection(menu);

        menu.Languages = languageCodes;
        menu.Resources = resources.GetItems(resourcesToTranslate).ToDictionary(x => x.Text, x => x.Translations);
    }

    /// <summary>
    /// Sends only the id and name of each list. The prices themselves sit in the product and menu
    /// DTOs, keyed by these ids.
    /// </summary>
    private static PriceListSMDTO[] CreatePriceLists(IEnumerable<PriceList> allPriceLists)
    {
        return allPriceLists.Select(x => new PriceListSMDTO
                                        {
                                            Id = x.Id,
                                            Name = x.Name
                                        }).ToArray();
    }

    /// <summary>
    /// Obtiene las listas de precios asociadas al digital menu, omitiendo los que tienen el id=0, es decir que no tienen asignada la lista de precios
    /// </summary>
    private static PriceList[] GetDigitalMenuPriceLists(DigitalMenu menu)
    {
        // The order is main list, then additional list 1, then additional list 2, and it decides
        // the order of the price lists sent. Prices are later keyed by Id with ToDictionary, so
        // the same list must not be assigned twice.
        return new List<PriceList> { menu.PriceList, menu.AdditionalPriceList1, menu.AdditionalPriceList2 }
              .Where(x => x.Id != 0).ToArray();
    }

    /// <summary>
    /// For each category, returns its products and direct subcategories in display order as one int
    /// array. Product ids stay positive and subcategory ids are negated. For example, product 12
    /// sorted before subcategory 7 gives [12, -7]. CreateCategories sends this mixed array as
    /// ChildrenIds, and CreateMenuGroups keeps only the positive entries.
    /// </summary>
    private static IDictionary<Category, int[]> SortProductIdsByCategory(
        SaleFormat[] saleFormats
      , Category[] categories
      , Dictionary<Category, IEnumerable<Category>> subCategoriesByCategory
      , Func<int, IEnumerable<IWithIdentity>, IEnumerable<IWithIdentity>> sortProductsByCategory)
    {
        // Several sale formats can share one product, so products are de-duplicated before the
        // category test.
        var allProducts = saleFormats.Select(x => x.Product).Distinct().ToArray();
        
        return categories
              .ToDictionary(c => c, c =>
                                    {
                                        var products = allProducts.Where(p => p.HasCategory(c))
                                                                  .Cast<IWithIdentity>();
                                        var subCategories = subCategoriesByCategory.ContainsKey(c)
                                                            ? subCategoriesByCategory[c]
                                                            : Enumerable.Empty<Category>();
                                        // Any item that is not a ProductBase is taken to be a
                                        // subcategory and gets its id negated. Only products and
                                        // subcategories are passed to the sort.
                                        return sortProductsByCategory(c.Id, products.Concat(subCategories)).Select(p => p is ProductBase ? p.Id : -p.Id).ToArray();
                                    });
    }

    /// <summary>
    /// Combines the menu's own categories, the item categories of every menu group among the sold
    /// products, and the suggested category. The group categories must be present, because
    /// CreateMenuGroups looks each one up with the dictionary indexer and would fail on a missing
    /// key.
    /// </summary>
    private static Category[] GetDigitalMenuCategories(DigitalMenu digitalMenu, SaleFormat[] saleFormats)
    {
        var categoriesFromProductGroupsInMenus = saleFormats
                                                .Select(x => x.Product).Distinct()
                                                .Where(x => x is Menu)
                                                .Cast<Menu>()
                                                .SelectMany(m => m.Groups.Select(x => x.ItemsCategory));

        // Category.Null means no suggestion, so it is left out rather than sent as a category.
        var suggestedCategories = digitalMenu.SuggestedCategory == Category.Null ? [] : digitalMenu.SuggestedCategory.AsArray();

        return digitalMenu
              .Categories
              .Concat(categoriesFromProductGroupsInMenus)
              .Concat(suggestedCategories).Distinct().ToArray();
    }

    /// <summary>
    /// Makes one subcategory query per category. The delegate's results are stored as returned,
    /// without being copied into arrays.
    /// </summary>
    private static Dictionary<Category, IEnumerable<Category>> GetSubCategoriesByCategory(
        Category[] categories
      , Func<int, IEnumerable<Category>> getSubCategories)
    {
        return categories
              .ToDictionary(c => c, c => getSubCategories(c.Id));
    }

    /// <summary>
    /// Groups the sale formats by product and builds one DTO per product or menu, ordered by
    /// product id. Data sheets are applied before extra info because extra info falls back to the
    /// description taken from the data sheet.
    /// </summary>
    private static ProductBaseSMDTO[] CreateProducts(SaleFormat[] saleFormats
                                                   , PriceList[] priceLists
                                                   , PredefinedNote[] predefinedNotes
                                                   , IDictionary<Category, int[]> sortedProductIdsByCategory
                                                   , Func<int[], ProductDataSheetDTO[]> getDataSheetsByProduct
                                                   , Func<int[], IEnumerable<DigitalMenuItemTextualInfo>> getExtraInfoByProducts
                                                   , Func<int[], IEnumerable<DigitalMenuItemTextualInfo>> getExtraInfoByMenus)
    {
        var productsOrMenus = saleFormats
                             .GroupBy(x => x.Product)
                             .OrderBy(x => x.Key.Id)
                             .Select(group => CreateProduct(group.ToArray()
                                                          , priceLists
                                                          , predefinedNotes
                                                          , sortedProductIdsByCategory))
                             .ToArray();

        AddDataSheetInfo(productsOrMenus, getDataSheetsByProduct);
        AddProductOrMenuExtraInfo(productsOrMenus, getExtraInfoByProducts, getExtraInfoByMenus);

        return productsOrMenus;
    }

    /// <summary>
    /// Picks the menu or product builder for one product's sale formats. All formats must belong to
    /// the same product. For a menu, the only format must be the base one.
    /// </summary>
    private static ProductBaseSMDTO CreateProduct(SaleFormat[] saleFormats
                                                , PriceList[] priceLists
                                                , PredefinedNote[] predefinedNotes
                                                , IDictionary<Category, int[]> sortedProductIdsByCategory)
    {
        Check.Require(saleFormats.GroupBy(x => x.Product.Id).Count() == 1, "Todos los formatos deberían ser del mismo producto");

        //Movemos como el primer elemento el formato base
        saleFormats = saleFormats.OrderByDescending(x => x.IsBase).ToArray();

        if (saleFormats[0].Product.Is<Menu>())
        {
            Check.Require(saleFormats.Count() == 1 && saleFormats[0].IsBase, "Sólo debe existir el formato base como menú");
        }

        // Only the base format of a menu is used. Menus get no note ids, allergens or sale format
        // list.
        return saleFormats[0].Product.Is<Menu>()
               ? CreateMenu(saleFormats[0], priceLists, sortedProductIdsByCategory)
               : CreateProduct(saleFormats, priceLists, predefinedNotes);
    }

    /// <summary>
    /// Everything except the sale formats is taken from the first format, which the caller has made
    /// the base one. Description and Image start empty and are filled in later by AddDataSheetInfo.
    /// A note applies when it is valid for all groups, for the product's family or for any of its
    /// categories, and notes are ordered by Priority.
    /// </summary>
    private static ProductSMDTO CreateProduct(SaleFormat[] saleFormats, PriceList[] priceLists, PredefinedNote[] predefinedNotes)
    {
        var family = saleFormats[0].Product.Family;
        var categories = saleFormats[0].Product.GetCategories();
        var result = new ProductSMDTO
                     {
                         Id = saleFormats[0].Product.Id,
                         Name = saleFormats[0].Product.Name,
                         ProductTagIds = CreateProductTagIds(saleFormats[0]),
                         AllergenIds = CreateAllergensIds(saleFormats[0]),
                         AllowCustomNote = saleFormats[0].Product.As<Product>().AllowCustomNoteInDigitalMenu,
                         Description = string.Empty,
                         Image = [],
                         Type = "Product",
                         SaleFormats = CreateSaleFormats(saleFormats, priceLists),
                         NoteIds = predefinedNotes.Where(x => x.ValidForAllGroups || 
                                                              x.ValidGroups.Contains(family) || 
                                                              categories.Any(c => x.ValidGroups.Contains(c)))
                                                  .OrderBy(x => x.Priority)
                                                  .Select(x => x.Id).ToArray(),
                     };

       return result;
    }

    /// <summary>
    /// Builds a menu DTO with main-role prices per price list and its groups with their product
    /// ids. Description and Image are filled in later, as for products.
    /// </summary>
    private static MenuSMDTO CreateMenu(SaleFormat saleFormat
                                      , PriceList[] priceLists
                                      , IDictionary<Category, int[]> sortedProductIdsByCategory)
    {
        Check.Require(saleFormat.IsBase, "Sólo se pueden el precio de un menú del formato base");
        Check.Require(saleFormat.Product.Is<Menu>(), "El precio se debe obtener de un menú");

        var result = new MenuSMDTO
                     {
                         Id = saleFormat.Product.Id,
                         Name = saleFormat.Product.Name,
                         Description = string.Empty,
                         Image = [],
                         Type = "Menu",
                         ProductTagIds = CreateProductTagIds(saleFormat),
                         Prices = CreateMenuPrices(saleFormat, priceLists),
                         Groups = CreateMenuGroups(saleFormat, sortedProductIdsByCategory)
                     };
        return result;
    }

    /// <summary>
    /// Returns one entry per price list id. The value holds the main-role price, or null when that
    /// list has no price for the format.
    /// </summary>
    private static Dictionary<int, MenuPriceSMDTO> CreateMenuPrices(SaleFormat saleFormat, PriceList[] priceLists)
    {
        Check.Require(saleFormat.IsBase, "Sólo se pueden el precio de un menú del formato base");
        Check.Require(saleFormat.Product.Is<Menu>(), "El precio se debe obtener de un menú");

        return priceLists
              .ToDictionary(x => x.Id, x => new MenuPriceSMDTO
                                            {
                                                Price = GetPrice(x, saleFormat, SaleFormatRole.Main)
                                            });
    }

    /// <summary>
    /// Returns null, not an empty array, for a menu. For a product it returns the ids of its
    /// allergens in their original order.
    /// </summary>
    private static int[] CreateAllergensIds(SaleFormat format)
    {
        Check.Require(format.IsBase, "Obtenemos los alérgenos sólo del formato base");

        return format.Product.Is<Menu>()
               ? null
               : format.Product.Allergens
                       .Select(x => x.Id)
                       .ToArray();
    }

    private static int[] CreateProductTagIds(SaleFormat format)
    {
        Check.Require(format.IsBase, "Obtenemos los tags sólo del formato base");
        // Ids are sorted ascending, so tags [5, 2, 9] are sent as [2, 5, 9].
        return format.Product.Tags.Select(x => x.Id).OrderBy(x => x).ToArray();
    }

    /// <summary>
    /// Menu DTOs carry no NoteIds and are skipped. The result holds each note referenced by any
    /// product once, ordered by Priority.
    /// </summary>
    private static PredefinedNoteSMDTO[] CreateNotes(IEnumerable<ProductBaseSMDTO> allProducts, PredefinedNote[] predefinedNotes)
    {
        var noteIds = allProducts.Where(x => x is ProductSMDTO).SelectMany(x => x.As<ProductSMDTO>().NoteIds).Distinct().ToArray();

        return predefinedNotes
              .Where(x => x.Id.IsIn(noteIds))
              .OrderBy(x => x.Priority)
              .Select(x => new PredefinedNoteSMDTO
                           {
                               Id = x.Id,
                               Text = x.Text
                           })
              .ToArray();
    }

    /// <summary>
    /// Keeps the order the caller passed, with the base format first. AddProductOrMenuExtraInfo
    /// relies on that order when it renames index 0.
    /// </summary>
    private static SaleFormatSMDTO[] CreateSaleFormats(SaleFormat[] formats, PriceList[] priceLists)
    {
        Check.Require(formats[0].IsBase, "El primer formato siempre es el base");
        Check.Require(formats[0].Product.Is<Product>(), "Los formatos sólo se obtienen para productos");

        return formats.Select(saleFormat => new SaleFormatSMDTO
                                            {
                                                Id = saleFormat.Id,
                                                Name = saleFormat.Name,
                                                SaleableAsMain = saleFormat.SaleableAsMain,
                                                SaleableAsAddin = saleFormat.SaleableAsAddin,
                                                AddinRoles = CreateAddinRoles(saleFormat),
                                                Prices = GetSaleFormatPrices(saleFormat, priceLists)
                                            }).ToArray();
    }

    /// <summary>
    /// Returns a price for each of the three roles per list id. For example, a list with a main
    /// price of 3.50 but no add-in price gives AsMain=3.50 and AsAddin=null.
    /// </summary>
    private static Dictionary<int, SaleFormatPriceSMDTO> GetSaleFormatPrices(SaleFormat saleFormat, PriceList[] priceLists)
    {
        Check.Require(saleFormat.Product.Is<Product>(), "El precio se debe obtener de un producto");

        return priceLists
              .ToDictionary(x => x.Id, x => new SaleFormatPriceSMDTO
                                            {
                                                AsMain = GetPrice(x, saleFormat, SaleFormatRole.Main),
                                                AsAddin = GetPrice(x, saleFormat, SaleFormatRole.Addin),
                                                AsMenuItem = GetPrice(x, saleFormat, SaleFormatRole.MenuItem)
                                            });
    }

    /// <summary>
    /// Each role sends its minimum and maximum counts and the distinct ids of the sale formats that
    /// can be chosen as add-ins for it.
    /// </summary>
    private static AddinRoleSMDTO[] CreateAddinRoles(SaleFormat format)
    {
        return format.GetAddinRoles()
                     .Select(role => new AddinRoleSMDTO
                                     {
                                         Name = role.Name,
                                         MinAddins = role.Min,
                                         MaxAddins = role.Max,
                                         AddinSaleFormatIds = role.GetAddins()
                                                                  .Select(x => x.Id)
                                                                  .Distinct()
                                                                  .ToArray()
                                     })
                     .ToArray();
    }

    private static decimal? GetPrice(PriceList priceList, SaleFormat saleFormat, SaleFormatRole role)
    {
        // Returns null when the list has no price, so "no price in this list" can be told apart
        // from a price of zero.
        return priceList.HasPrice(saleFormat.Id, role)
               ? priceList.GetPrice(saleFormat.Id, role)
               : null;
    }

    /// <summary>
    /// Fetches all data sheets in one call. ToDictionary needs at most one sheet per product id. A
    /// product without a sheet gets an empty description and an empty image.
    /// </summary>
    private static void AddDataSheetInfo(ProductBaseSMDTO[] productsOrMenus, Func<int[], ProductDataSheetDTO[]> getDataSheets)
    {
        var productIds = productsOrMenus.Select(x => x.Id).ToArray();
        var dataSheets = getDataSheets(productIds).ToDictionary(x => x.ProductId, x => x);

        foreach (var productOrMenu in productsOrMenus)
        {
            productOrMenu.Description = dataSheets.ContainsKey(productOrMenu.Id) ? dataSheets[productOrMenu.Id].Text : "";
            productOrMenu.Image = dataSheets.ContainsKey(productOrMenu.Id) ? dataSheets[productOrMenu.Id].ImageContent : [];
        }
    }

    /// <summary>
    /// Overrides names and descriptions with extra info, using a separate map for products and for
    /// menus chosen by the Type string. A missing entry, or an empty name or text, keeps the
    /// current value.
    /// </summary>
    private static void AddProductOrMenuExtraInfo(ProductBaseSMDTO[] productsOrMenus, Func<int[], IEnumerable<DigitalMenuItemTextualInfo>> getExtraInfoByProducts, Func<int[], IEnumerable<DigitalMenuItemTextualInfo>> getExtraInfoByMenus)
    {
        var productIds = productsOrMenus.Where(p => p.Type == "Product").Select(p => p.Id).ToArray();
        var menuIds = productsOrMenus.Where(p => p.Type == "Menu").Select(m => m.Id).ToArray();

        var productIdToExtraInfos = getExtraInfoByProducts(productIds).ToDictionary(x => x.Item.Id, x => x);
        var menuIdToExtraInfos = getExtraInfoByMenus(menuIds).ToDictionary(x => x.Item.Id, x => x);

        foreach (var productOrMenu in productsOrMenus)
        {
            var idToExtraInfos = productOrMenu.Type == "Product" ? productIdToExtraInfos : menuIdToExtraInfos;

            var productName = idToExtraInfos.ContainsKey(productOrMenu.Id) ? idToExtraInfos[productOrMenu.Id].Name : productOrMenu.Name;
            var productDescription = idToExtraInfos.ContainsKey(productOrMenu.Id) ? idToExtraInfos[productOrMenu.Id].Text : productOrMenu.Description;

            productOrMenu.Name = string.IsNullOrEmpty(productName) ? productOrMenu.Name : productName;
            productOrMenu.Description = string.IsNullOrEmpty(productDescription) ? productOrMenu.Description : productDescription;
            if (productOrMenu is ProductSMDTO)
            {
                // The base sale format takes the final product name. For example, a product "Cafe"
                // whose extra info names it "Café con leche" gets that name on both the product
                // and its first format.
                productOrMenu.As<ProductSMDTO>().SaleFormats[0].Name = productOrMenu.Name;
            }
        }
    }

    /// <summary>
    /// Returns null for a product. For a menu, each group lists the products of its item category
    /// in display order. Negative entries are subcategories and are dropped.
    /// </summary>
    private static MenuGroupSMDTO[] CreateMenuGroups(SaleFormat format, IDictionary<Category, int[]> sortedProductIdsByCategory)
    {
        Check.Require(format.IsBase, "Sólo se pueden sacar los grupos de un menú de un formato base");

        var result = format.Product.Is<Product>() ? null
                     : format.Product
                             .As<Menu>().Groups
                             .Select(group => new MenuGroupSMDTO
                                              {
                                                  Name = group.Name,
                                                  ProductIds = sortedProductIdsByCategory[group.ItemsCategory].Where(id => id > 0).ToArray(),
                                                  MaxItems = group.MaxItems
                                              })
                             .ToArray();
        return result;
    }

    /// <summary>
    /// Builds one DTO per key of the ordered-children map. The keys cover the menu's own
    /// categories, group categories, the suggested category and subcategories. Only the menu's own
    /// categories are marked ShowInHome. Extra info and data sheets are fetched in one batch each,
    /// with at most one entry per category id.
    /// </summary>
    private static CategorySMDTO[] CreateCategories(DigitalMenu menu
                                                  , IDictionary<Category, int[]> sortedSaleFormatsByCategory
                                                  , Func<int[], IEnumerable<DigitalMenuItemTextualInfo>> getExtraInfoByCategories
                                                  , Func<int[], CategoryDataSheetDTO[]> getCategoryDataSheets)
    {
        var allCategories = sortedSaleFormatsByCategory.Keys;
        var categoryToExtraInfos = getExtraInfoByCategories(allCategories.Select(c => c.Id).ToArray()).ToDictionary(x => x.Item.Id, x => x);
        var allCategoryDataSheets = getCategoryDataSheets(allCategories.Select(c => c.Id).ToArray()).ToDictionary(x => x.CategoryId, x => x);

        return allCategories
              .Select(x =>
                      {
                          return new CategorySMDTO
                                 {
                                     Id = x.Id,
                                     Name = categoryToExtraInfos.ContainsKey(x.Id) && !string.IsNullOrEmpty(categoryToExtraInfos[x.Id].Name)
                                           ? categoryToExtraInfos[x.Id].Name
                                           : x.Name,
                                     Description = categoryToExtraInfos.ContainsKey(x.Id) && !string.IsNullOrEmpty(categoryToExtraInfos[x.Id].Text)
                                           ? categoryToExtraInfos[x.Id].Text
                                           : string.Empty,
                                     ChildrenIds = sortedSaleFormatsByCategory[x].ToArray(),
                                     ShowInHome = menu.Categories.Contains(x),
                                     Image = allCategoryDataSheets.ContainsKey(x.Id) ? allCategoryDataSheets[x.Id].ImageContent : [],
                                     Schedules = CreateCategorySchedules(x)
                                 };
                      })
              .ToArray();
    }

    /// <summary>
    /// Copies each schedule's days and converts its start and end times to text with their own
    /// ToString.
    /// </summary>
    private static CategoryScheduleSMDTO[] CreateCategorySchedules(Category category)
    {
        return category.Schedules.Select(x => new CategoryScheduleSMDTO
                                              {
                                                  StartTime = x.StartTime.ToString(),
                                                  EndTime = x.EndTime.ToString(),
                                                  Days = x.Days
                                              })
                       .ToArray();
    }

    /// <summary>
    /// Sends every allergen in the repository, not just the ones used by this menu, with one image
    /// lookup per allergen. An allergen without an image gets an empty byte array.
    /// </summary>
    private AllergenSMDTO[] CreateAllergens()
    {
        return allergenRepository.FindAll()
                                 .Select(x =>
                                         {
                                             var image = imageDAO.FindById(x.ImageId);
                                             return new AllergenSMDTO
                                                    {
                                                        Id = x.Id,
                                                        Name = x.Name,
                                                        Image = image != null ? image.Content : []
                                                    };
                                         })
                                 .ToArray();
    }

    /// <summary>
    /// Same as CreateAllergens: every tag, each with its own image lookup and an empty array when
    /// no image is found.
    /// </summary>
    private ProductTagSMDTO[] CreateProductTags()
    {
        return tagRepository.FindAll()
                            .Select(x =>
                                    {
                                        var image = imageDAO.FindById(x.ImageId);
                                        return new ProductTagSMDTO
                                               {
                                                   Id = x.Id,
                                                   Name = x.Name,
                                                   Image = image != null ? image.Content : []
                                               };
                                    })
                            .ToArray();
    }

    /// <summary>
    /// Built once per CreateDigitalMenus call and shared by every menu in it. It carries the
    /// company data, demo and lite flags from the licence type, the serials of the valid licences,
    /// the current machine id and the application version.
    /// </summary>
    public SenderSMDTO CreateSender()
    {
        var company = CreateCompany();
        var result = new SenderSMDTO
                     {
                         Company = company,
                         IsDemo = licenseContainer.LicenseType == LicenseType.Demo,
                         IsLite = licenseContainer.LicenseType == LicenseType.Lite,
                         Licenses = licenseContainer.GetValidLicenses().Select(x => x.Serial).ToArray(),
                         MachineId = machineIdGenerator.Generate(),
                         Version = systemEnvironment.ApplicationVersion,
                     };

        return result;
    }

    /// <summary>
    /// Copies the single company record and its address into the DTO. The company's Telephone is
    /// sent as Phone.
    /// </summary>
    private CompanySMDTO CreateCompany()
    {
        var company = companyRepository.Get();
        var result = new CompanySMDTO
                     {
                         FiscalName = company.FiscalName,
                         BusinessName = company.BusinessName,
                         Cif = company.Cif,
                         Email = company.Email,
                         Phone = company.Telephone,
                         Web = company.Web,
                         Address = new AddressSMDTO
                                   {
                                       City = company.Address.City,
                                       Region = company.Address.Region,
                                       Street = company.Address.Street,
                                       ZipCode = company.Address.ZipCode
                                   }
                     };
        return result;
    }

    /// <summary>
    ///     Extracts the resources from the <see cref="DigitalMenuSMDTO" /> by using reflection
    /// </summary>
    /// <remarks>
    ///     Gets the resources which have .Text property from given data object.
    ///     The resources can be of type string or of type object which has a .Text property.
    ///     If property is Enumerable then gets the texts from each subitem.
    ///     If property is an object complex, but is not a basic resource is analyzed in recursively way
    /// </remarks>
    private static IEnumerable<string> ExtractResourcesByReflection(object source)
    {
        // Si el origen es null, no hay nada que extraer
        if (source == null)
            return [];

        // Si son recursos directamente devolvemos su valor
        if (source is string txt)
        {
            // Null or empty strings are not treated as resources.
            return !string.IsNullOrEmpty(txt)
                   ? [txt] : [];
        }

        // Si Es un tipo primitivo como int salimos del tablón
        if (source.GetType().IsPrimitive)
            return [];

        //Si es un array de bytes, como las imágenes, salimos del tablón
        if (source.GetType() == typeof(byte[]))
            return [];

        // Si Es un list recorremos la lista para extraer recursivamente
        if (CALVILIO.Common.Extensions.ReflectionExtensions.IsAssignableTo<System.Collections.IEnumerable>(source.GetType()))
        {
            // Strings and byte arrays also implement IEnumerable. The earlier checks stop them
            // from being walked char by char or byte by byte. Dictionaries are walked as
            // KeyValuePair items, so their Key and Value properties are reflected in turn.
            return ((System.Collections.IEnumerable)source).Cast<object>().SelectMany(ExtractResourcesByReflection).ToArray();
        }

        // En caso contrario recorremos las propiedades del objeto
        var ignoredProperties = new[] { "Sender", "Id", "Token", "Color", "BackColor", "Type", "Languages", "Resources", "ISOCode" };
        // The ignored names apply at every level of the walk. For example, "Id" and "Type" are
        // skipped on each product, so "Product" and "Menu" are never offered for translation.
        // Texts repeated inside one object are returned once.
        return source.GetType().GetProperties()
                     .Where(prop => !prop.Name.IsIn(ignoredProperties))
                     .SelectMany(prop => (ExtractResourcesByReflection(prop.GetValue(source)))).Distinct().ToArray();
    }
}
