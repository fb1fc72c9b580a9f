/*
 * Looks up warranty records for a hardware asset by working out its vendor from the asset's
 * manufacturer string and then calling that vendor's support website or web API. GetWarranty is
 * the single-asset entry point. GetManufacturer picks the vendor, GetArguments pulls serial, model
 * and SKU from the asset, and a vendor-specific method scrapes HTML, reads embedded JSON or calls
 * a JSON API. ParseDate turns each vendor's date text into DateTime values. GetWarrantyHp is a
 * separate batch path that authenticates against the HP API, caches the token and sends either one
 * query or an asynchronous job. Requests made in this class use the proxy and timeout set by
 * SetProxy, and lookup failures are raised as ScrapingException.
 */
namespace PrineMex.WarrantyScanning
{
  using System;
  using System.Collections.Generic;
  using System.Globalization;
  using System.IO;
  using System.IO.Compression;
  using HtmlAgilityPack;
  using Interfaces;
  using global::PrineMex.BL;
  using global::PrineMex.Utilities;
  using global::PrineMex.Utilities.ELinq;
  using global::PrineMex.Utilities.Logging;
  using global::PrineMex.Utilities.Strings;
  using Ralvorix.Scanning;
  using System.Linq;
  using System.Net;
  using System.Runtime.Serialization.Json;
  using System.Text;
  using System.Text.RegularExpressions;
  using System.Xml;

  using System.Web.Script.Serialization;
  using Newtonsoft.Json;
  using System.Threading;

  public partial class WarrantyScraper : IWarrantyScraper, IHasProxySettings
  {
    /// <summary>
    /// Supplies the database clock used for the HPE call throttle, the cached HP token's expiry and
    /// the elapsed time reported in connection errors.
    /// </summary>
    private readonly IDateTimeService dateTimeService;
    /// <summary>
    /// Receives every Dell request; Dell warranties are not scraped in this class.
    /// </summary>
    private readonly IDellWarrantyScanner dellWarrantyScanner;
    #region Constructor
    /// <summary>
    /// Chains to the private constructor with no proxy, so a new instance starts with Proxy null
    /// and TimeOut 100000 before the injected services are checked for null.
    /// </summary>
    public WarrantyScraper(IDateTimeService dateTimeService, IDellWarrantyScanner dellWarrantyScanner)
      : this(null, 0, 100000)
    {
      this.dateTimeService = dateTimeService ?? throw new ArgumentNullException(nameof(dateTimeService));
      this.dellWarrantyScanner = dellWarrantyScanner ?? throw new ArgumentNullException(nameof(dellWarrantyScanner));
    }
    #endregion Constructor

    #region Private Members
    /// <summary>
    /// Holds at most one entry, mapping the current HP API access token to the database time after
    /// which it is no longer reused. It is cleared before each new token is added, and
    /// GetWarrantyHp reads back its first entry.
    /// </summary>
    private readonly Dictionary<string, DateTime> hpAuthentification = new Dictionary<string, DateTime>();
    /// <summary>
    /// Routes construction through SetProxy so the proxy and timeout rules are applied in one
    /// place.
    /// </summary>
    private WarrantyScraper(string proxyAddress, int proxyPort, int proxyTimeout)
    {
      this.SetProxy(proxyAddress, proxyPort, proxyTimeout);
    }
    /// <summary>
    /// Read when each request is created by GetHtmlDocumentFromUrl and ProxyWebClient; null means
    /// requests are sent without a proxy.
    /// </summary>
    public IWebProxy Proxy { get; private set; }
    /// <summary>
    /// Request timeout in milliseconds, applied to every HttpWebRequest and WebClient request;
    /// 100000 when no proxy is configured.
    /// </summary>
    public int TimeOut { get; private set; }
    /// <summary>
    /// Static, so the HPE page throttle is shared by every instance in the process. It holds the
    /// database time of the last throttled request and starts at tick zero, so the first call never
    /// waits.
    /// </summary>
    private static DateTime nextHpV1HTTPCall = new DateTime(0);
    #endregion Private Members

    #region Public Methods
    /// <summary>
    /// Replaces the settings used by all later requests from this instance, including those made
    /// through ProxyWebClient, which reads Proxy and TimeOut each time it creates a request.
    /// </summary>
    public void SetProxy(string proxyAddress, int proxyPort, int proxyTimeout, string login = null, string password = null, string domain = null)
    {
      // A blank address or a port of zero or less turns the proxy off and resets the timeout to
      // 100000 ms, ignoring proxyTimeout and any credentials.
      if (string.IsNullOrWhiteSpace(proxyAddress) || proxyPort <= 0)
      {
        Proxy = null;
        TimeOut = 100000;
        return;
      }
      TimeOut = proxyTimeout;
      Proxy = new WebProxy(proxyAddress, proxyPort);
      // Credentials are attached only when both login and password are non-blank; domain may be
      // null.
      if (!string.IsNullOrWhiteSpace(login) && !string.IsNullOrWhiteSpace(password))
      {
        Proxy.Credentials = new NetworkCredential(login, password.StringToSecureString(), domain);
      }
    }

    /// <summary>
    /// Resolves the asset's manufacturer, extracts its lookup arguments and dispatches to the
    /// matching vendor lookup. A null result means no HP warranty was found; other vendors return a
    /// list, possibly empty. ScrapingExceptions are logged and rethrown unchanged. Any other
    /// exception, including one from GetArguments on a null serial number, is wrapped as an
    /// 'Unknown error' ScrapingException with Incomplete false.
    /// </summary>
    public List<Helper.Warranty> GetWarranty(Helper.NormalWarranty assetWarranty, IScanConfig scanConfig, bool forceManufacturer = false)
    {
      try
      {
        var manufacturer = GetManufacturer(assetWarranty.Asset);
        // The array shape depends on the manufacturer: Lenovo and IBM get serial, model and SKU,
        // HP gets serial and SKU, and the others get only the serial.
        var args = GetArguments(assetWarranty.Asset, manufacturer);
        switch (manufacturer)
        {
          case Manufacturer.Dell:
            Logging.LogSection(LogSection.WarrantyScanning, LogLevel.Advanced, assetWarranty.Asset, "Get Dell warranty.");
            return this.dellWarrantyScanner.GetWarrantyDell(args[0]);

          case Manufacturer.Hp:
            Logging.LogSection(LogSection.WarrantyScanning, LogLevel.Advanced, assetWarranty.Asset, "Get HP warranty.");
            //make sure we remove any previous failed call to hp api
            if (WarrantyScanService.normalWarrantyRequests.ContainsKey(assetWarranty.Asset.AssetUnique))
            {
              // Clears the entry that GetWarrantiesFromHPWarrantyResult adds to
              // WarrantyScanService.normalWarrantyRequests when the batch API returns no offers
              // for this asset.
              WarrantyScanService.normalWarrantyRequests.TryRemove(assetWarranty.Asset.AssetUnique, out _);
            }

            // Keeps a scraping failure from the HPE page so it can be rethrown, but only if the
            // second lookup also finds nothing.
            ScrapingException rse = null;
            List<Helper.Warranty> r = null;
            try
            {
              //Retrieves warranty from HPE Support page
              r = this.GetHpWarranty(assetWarranty.Asset);
            }
            catch (ScrapingException ex)
            {
              rse = ex;
            }

            // IsNullOrEmpty covers both the null returned when no HPE result table exists and an
            // empty list.
            if (!r.IsNullOrEmpty())
            {
              return r;
            }
            else
            {
              // GetArguments returns two entries for Hp, so this second lookup runs whenever the
              // first gave nothing. Its own exceptions propagate directly; a blank SKU makes it
              // throw 'No systemSku found', which replaces any earlier HPE error.
              if (args != null && args.Length > 1)
              {
                //try another retrieval method 
                r = this.GetHpWarranty(args[0], args[1]);
              }
              if (!r.IsNullOrEmpty())
              {
                return r;
              }
              else
              {
                // With both lookups empty, the saved HPE failure is rethrown; without one, the
                // method logs and returns null.
                if (rse != null)
                {
                  throw rse;
                }
              }
            }
            Logging.LogSection(LogSection.WarrantyScanning, LogLevel.Advanced, assetWarranty.Asset, "No warranty found.");
            return null;
          case Manufacturer.Lenovo:
            Logging.LogSection(LogSection.WarrantyScanning, LogLevel.Advanced, assetWarranty.Asset, "Get Lenovo warranty.");
            return this.GetWarrantyLenovo(args[0], args[1], args[2], assetWarranty.Asset);
          case Manufacturer.Ibm:
            Logging.LogSection(LogSection.WarrantyScanning, LogLevel.Advanced, assetWarranty.Asset, "Get IBM warranty.");
            return this.GetWarrantyIbm(args[0], args[1], assetWarranty.Asset);
          case Manufacturer.Fujitsu:
            Logging.LogSection(LogSection.WarrantyScanning, LogLevel.Advanced, assetWarranty.Asset, "Get Fujitsu warranty.");
            return this.GetWarrantyFujitsu(args[0]);
          case Manufacturer.Toshiba:
            Logging.LogSection(LogSection.WarrantyScanning, LogLevel.Advanced, assetWarranty.Asset, "Get Toshiba warranty.");
            // Toshibas returns end date instead of start date so set warranty start date as asset ship date
            assetWarranty.ForceStartDate = true;
            return this.GetWarrantyToshiba(args[0]);
          default:
            // Any manufacturer without a case above ends here, including Unknown for a missing
            // asset or a blank manufacturer string; this exception is marked Incomplete.
            throw new ScrapingException("Unknown manufacturer", null, true);
        }
      }
      catch (ScrapingException ex)
      {
        // LogException decides between logging the full exception and logging only its combined
        // Message text.
        if (ex.LogException)
        {
          Logging.LogSection(LogSection.WarrantyScanning, LogLevel.Essential, assetWarranty.Asset, ex, "Warranty scraper exception");
        }
        else
        {
          Logging.LogSection(LogSection.WarrantyScanning, LogLevel.Essential, assetWarranty.Asset, $"Warranty scraper exception: {ex.Message}");
        }
        throw;
      }
      catch (Exception ex)
      {
        // Non-scraping failures are wrapped so callers only see ScrapingException; this wrapper is
        // not logged here.
        throw new ScrapingException("Unknown error", ex, false);
      }
    }

    /// <summary>
    /// Get warranty by Lenovo Api
    /// </summary>
    /// <param name="serial"></param>
    /// <param name="asset"></param>
    /// <returns></returns>
    private List<Helper.Warranty> GetWarrantyLenovoApi(string serial, IAsset asset)
    {
      // Tries the JSON endpoints on pcsupport.lenovo.com. It first maps the serial to a product
      // Id, then reads the warranty data embedded in a script on that product's warranty page.
      // Every failure is logged rather than thrown, so the result is an empty or partial list,
      // never null. GetWarrantyLenovo falls back to the older site only when it is empty.
      var warrantyList = new List<Helper.Warranty>();
      var serializer = new JavaScriptSerializer();
      string productId = "";
      // Each warranty category is read independently, so a missing or malformed section is logged
      // and the other sections are still collected.
      string[] sections = new[] { "BaseWarranties", "UpmaWarranties", "AodWarranties", "SaeWarranties", "ContractWarranties", "InstantWarranties" };
      try
      {
        using (var wb = new ProxyWebClient(this))
        {
          var response = wb.DownloadString($"https://pcsupport.lenovo.com/api/mse/getproducts?productId={serial}");
          // A response of two characters or fewer, such as an empty JSON array '[]', means the
          // serial matched no product, and productId stays empty.
          if (response.Length > 2)
          {
            dynamic json = serializer.Deserialize<object>(response);
            // Only the first matching product is used.
            productId = json[0]["Id"];
          }
        }
        if (!string.IsNullOrEmpty(productId))
        {
          var doc = this.GetHtmlDocumentFromUrl($"https://pcsupport.lenovo.com/products/{productId}/warranty?linkTrack=Caps%3ABody_SearchProduct&searchType=6&keyWordSearch=", null);
          foreach (var script in doc.DocumentNode.Descendants().Where(x => x.Name == "script"))
          {
            var innerHtml = script.InnerHtml;
            const string startText = "ds_warranties = ";
            var startIndex = innerHtml.IndexOf(startText, StringComparison.InvariantCultureIgnoreCase);
            // The marker must appear after index 0 of the script text. Only the first script
            // containing it is parsed, because the loop breaks after that script.
            if (startIndex > 0)
            {
              // The JSON is taken from the rest of that line. endIndex is the distance from the
              // end of the marker to the next Environment.NewLine. A value of zero or below,
              // including no newline at all, stops the search with nothing parsed.
              var endIndex = innerHtml.Substring(startIndex + startText.Length).IndexOf(Environment.NewLine, StringComparison.InvariantCultureIgnoreCase);
              if (endIndex <= 0)
              {
                break;
              }
              // Takes endIndex - 1 characters, dropping the last character before the newline: for
              // 'ds_warranties = {...};' followed by a newline, this keeps '{...}'.
              var warrantyJson = innerHtml.Substring(startIndex + startText.Length, endIndex - 1).Trim();
              dynamic data = serializer.Deserialize<object>(warrantyJson);
              var startDateKey = EnumHelper.GetDescription(Helper.LenovoWarrantyField.StartDate);
              var endDateKey = EnumHelper.GetDescription(Helper.LenovoWarrantyField.EndDate);
              var countryCodeKey = EnumHelper.GetDescription(Helper.LenovoWarrantyField.CountryCode);
              var countryNameKey = EnumHelper.GetDescription(Helper.LenovoWarrantyField.CountryName);
              var assetLocationKey = EnumHelper.GetDescription(Helper.LenovoWarrantyField.AssetLocation);
              var nameKey = EnumHelper.GetDescription(Helper.LenovoWarrantyField.Name);
              var slaKey = EnumHelper.GetDescription(Helper.LenovoWarrantyField.Sla);
              var descriptionKey = EnumHelper.GetDescription(Helper.LenovoWarrantyField.Description);
              foreach (var sectionName in sections)
              {
                try
                {
                  foreach (var sectionWarranty in data[sectionName])
                  {
                    var fields = (IDictionary<string, object>)sectionWarranty;
                    // Entries without an end date are skipped; the start date is optional and
                    // stays null when absent.
                    if (fields.ContainsKey(endDateKey))
                    {
                      var lenovoWarranty = new Helper.Warranty();
                      if (fields.ContainsKey(startDateKey))
                      {
                        lenovoWarranty.WarrantyStartDate = ParseDate(fields[startDateKey].ToString(), Manufacturer.Lenovo);
                      }
                      lenovoWarranty.WarrantyEndDate = ParseDate(fields[endDateKey].ToString(), Manufacturer.Lenovo);
                      // Purchase country prefers the country code, then the country name, then the
                      // asset location, and is empty when none of these is present.
                      lenovoWarranty.PurchaseCountry = (fields.ContainsKey(countryCodeKey) ? fields[countryCodeKey]
                                                        : fields.ContainsKey(countryNameKey) ? fields[countryNameKey]
                                                        : fields.ContainsKey(assetLocationKey) ? fields[assetLocationKey]
                                                        : "").ToString();
                      // Name and SLA each carry a trailing space when present, so the values 'A',
                      // 'B' and 'C' give the ServiceType 'A B C'.
                      var name = fields.ContainsKey(nameKey) ? fields[nameKey]?.ToString() + " " : "";
                      var sla = fields.ContainsKey(slaKey) ? fields[slaKey]?.ToString() + " " : "";
                      var description = fields.ContainsKey(descriptionKey) ? fields[descriptionKey] : "";
                      lenovoWarranty.ServiceType = name + sla + description?.ToString();
                      warrantyList.Add(lenovoWarranty);
                    }
                  }
                }
                catch (Exception ex)
                {
                  Logging.LogSection(LogSection.WarrantyScanning, LogLevel.Advanced, asset, ex, $"Parsing error for warranty type '{sectionName}' on data retrieved from pcsupport.lenovo.com using serial {serial}.");
                }
              }
              break;
            }
          }
        }
      }
      catch (Exception ex)
      {
        // Network or JSON errors outside a single section end the lookup; warranties already
        // collected are still returned.
        Logging.LogSection(LogSection.WarrantyScanning, LogLevel.Advanced, asset, ex, $"Parsing error contacting pcsupport.lenovo.com using serial {serial}.{(this.Proxy != null ? " Try increasing the 'time-out' value for proxy connections." : string.Empty)}");
      }
      // Logged only when no product Id was found, which also happens when the first request fails.
      if (string.IsNullOrEmpty(productId))
      {
        Logging.LogSection(LogSection.WarrantyScanning, LogLevel.Advanced, asset, $"No data found on pcsupport.lenovo.com using serial {serial}.");
      }
      return warrantyList;
    }
    /// <summary>
    /// Tries the Lenovo API first. When that yields nothing, it posts to the older WarrantyStatus
    /// page, using the model as type and sku as the alternative type. A blank serial throws before
    /// any request is made.
    /// </summary>
    private List<Helper.Warranty> GetWarrantyLenovo(string serial, string type, string sku, IAsset asset)
    {
      if (string.IsNullOrWhiteSpace(serial))
      {
        throw new ScrapingException("No serial", null, true);
      }

      var apiResult = this.GetWarrantyLenovoApi(serial, asset);
      if (apiResult.Count > 0)
      {
        return apiResult;
      }
      // Connection errors and 'Invalid serial or model' from PostHtmlDocumentFromUrl occur outside
      // the try and reach the caller unwrapped.
      var doc = this.PostHtmlDocumentFromUrl(serial, type, @"https://csp.lenovo.com/ibapp/il/WarrantyStatus.jsp", sku);
      var warrantyList = new List<Helper.Warranty>();
      try
      {
        // Each row is the ancestor four levels above a bold 'Status:' label. When no such label
        // exists, rows is null, the foreach throws, and the result is the 'Parsing error' below.
        var rows = doc.DocumentNode.SelectNodes("//td/b[contains(text(), 'Status:')]/../../../..");
        // The purchase location is read once per page and shared by every row; its value sits two
        // cells after the 'Location:' label cell.
        var locNode = doc.DocumentNode.SelectSingleNode("//td/b[contains(text(), 'Location:')]/../following-sibling::td/following-sibling::td");
        var purchaseCountry = locNode == null ? string.Empty : locNode.InnerText;

        foreach (HtmlNode row in rows)
        {
          // The description is the cell in the table row after the one holding 'Description:'.
          // Missing nodes give empty text rather than an error.
          var descNode = row.SelectSingleNode(@"table/tr/td/b[contains(text(), 'Description:')]/../../following-sibling::tr/td");
          var description = descNode == null ? string.Empty : descNode.InnerText;
          var dEndNode = row.SelectSingleNode(@"table/tr/td/b[contains(text(), 'End Date:')]/..");
          // An empty end date makes ParseDate return null instead of throwing.
          var endDateText = dEndNode == null ? string.Empty : dEndNode.InnerText;
          // The end date follows the last &nbsp; entity in the cell text; without one the whole
          // text is parsed.
          var endDateStartPos = endDateText.LastIndexOf(@"&nbsp;", StringComparison.InvariantCultureIgnoreCase);
          if (endDateStartPos >= 0)
          {
            endDateText = endDateText.Substring(endDateStartPos + @"&nbsp;".Length);
          }

          var w = new Helper.Warranty
          {
            ServiceType = description,
            WarrantyEndDate = ParseDate(endDateText, Manufacturer.Lenovo),
            PurchaseCountry = purchaseCountry
          };
          warrantyList.Add(w);
        }
        return warrantyList;
      }
      catch (Exception)
      {
        // Any failure while reading rows, including an unparseable date, becomes a
        // ScrapingException that is not marked Incomplete, with the proxy timeout hint added when
        // a proxy is in use.
        throw new ScrapingException("Parsing error", new Exception("Cannot parse 'https://csp.lenovo.com/ibapp/il/WarrantyStatus.jsp?" + serial + "'" + (this.Proxy != null ? "\r\nTry increasing the 'time-out' value for proxy connections." : string.Empty)), false);
      }
    }
    /// <summary>
    /// Posts the serial and type, and posts again with the alternative type when no machine was found
    /// </summary>
    /// <param name="serial"></param>
    /// <param name="type"></param>
    /// <param name="postUrl"></param>
    /// <param name="alternativeType">alternative type in case the post should fail in order to be tried again</param>
    /// <returns></returns>
    private HtmlDocument PostHtmlDocumentFromUrl(string serial, string type, string postUrl, string alternativeType)
    {
      // Not-found detection compares the lowercased page against fixed phrases, so it depends on
      // the site's wording.
      string post = MakePostString(serial, type);
      var doc = this.GetHtmlDocumentFromUrl(postUrl, post, null);
      var pageBody = doc.DocumentNode.InnerHtml.ToLowerInvariant();
      // if there is no error then return
      if (!pageBody.Contains("information for warranty was not found") && !pageBody.Contains(@"no machine found in system"))
      {
        return doc;
      }
      // if there is an error try again with the alternative type
      post = MakePostString(serial, alternativeType);
      doc = this.GetHtmlDocumentFromUrl(postUrl, post, null);
      pageBody = doc.DocumentNode.InnerHtml.ToLowerInvariant();
      // A second not-found means neither type matched. The 'multiple machines' check runs only on
      // this second page, so a first response is returned as-is whenever it lacks both not-found
      // phrases.
      if (pageBody.Contains("information for warranty was not found") || pageBody.Contains(@"no machine found in system"))
      {
        throw new ScrapingException("Invalid serial or model", null, true);
      }
      if (pageBody.Contains(@"multiple machines found for this serial number"))
      {
        throw new ScrapingException($"Multiple machines found for serial number: {serial}. Please update the asset so it has both the machine type and serial number.", null, true);
      }
      return doc;
    }
    /// <summary>
    /// Makes the post string with serial and type
    /// Only the first 4 chars of the type are used
    /// </summary>
    /// <param name="serial"></param>
    /// <param name="type"></param>
    /// <returns></returns>
    private static string MakePostString(string serial, string type)
    {
      // A blank type leaves the type field out, e.g. serial 'S1' with type null gives 'serial=S1'.
      string post = @"serial=" + serial;
      if (!string.IsNullOrWhiteSpace(type))
      {
        post += @"&type=" + type.Left(4);
      }
      return post;
    }
    /// <summary>
    /// Gets the hp warranty based on the HPE support website
    /// </summary>
    /// <param name="asset"></param>
    /// <returns></returns> 
    private List<Helper.Warranty> GetHpWarranty(IAsset asset)
    {
      // Scrapes the HPE support search page. Returns null when no result table is found and an
      // empty list when rows exist but none has both dates. Any other failure, including a
      // connection error from the requests inside the try, is rethrown as 'Parsing error'.
      if (string.IsNullOrWhiteSpace(asset.SerialNumber))
        throw new ScrapingException("No serial found", null, true);

      // The form field name is the URL-encoded 'rows[0].item.serialNumber'.
      var post = "lang=us&rows%5B0%5D.item.serialNumber=" + asset.SerialNumber;
      var warrantyList = new List<Helper.Warranty>();
      try
      {
        // Throttles requests to the HPE page to one every 20 seconds across all instances. If the
        // last call was at 10:00:05 and it is now 10:00:15, wait is 10 seconds. Once 20 seconds
        // have passed, wait is zero or negative and no sleep happens.
        var wait = nextHpV1HTTPCall - this.dateTimeService.GetDatabaseDateTime() + new TimeSpan(0, 0, 20);
        if (wait.Ticks > 0)
        {
          Thread.Sleep(wait);
        }
        // Records the time after any sleep, so the next call measures its 20 seconds from this
        // point.
        nextHpV1HTTPCall = this.dateTimeService.GetDatabaseDateTime();

        // The result table is found by a title attribute that embeds the serial number, so only
        // the table for this serial matches.
        var rows = this.GetHtmlDocumentFromUrl("https://support.hpe.com/hpsc/wc/public/find", post, null).DocumentNode.SelectNodes("//table[@title='Table with summary of details for SN - " + asset.SerialNumber + "']/tbody/tr");
        // Retries once with country code US and the SKU as product number, without going through
        // the throttle again.
        if (rows == null && !string.IsNullOrEmpty(asset.SystemSKU))
        {
          post = "lang=us&rows%5B0%5D.item.countryCode=US&rows%5B0%5D.item.serialNumber=" + asset.SerialNumber + "&rows%5B0%5D.item.productNumber=" + asset.SystemSKU;
          rows = this.GetHtmlDocumentFromUrl("https://support.hpe.com/hpsc/wc/public/find", post, null).DocumentNode.SelectNodes("//table[@title='Table with summary of details for SN - " + asset.SerialNumber + "']/tbody/tr");
        }
        if (rows == null)
        {
          return null;
        }

        foreach (HtmlNode row in rows)
        {
          // Cells are counted from the end of the row: the fourth-last child is the service type,
          // the third-last the start date and the second-last the end date, so any leading columns
          // are ignored.
          int count = row.ChildNodes.Count;
          var serviceType = row.ChildNodes[count - 4].InnerText;
          var startDate = row.ChildNodes[count - 3].InnerText;
          var endDate = row.ChildNodes[count - 2].InnerText;
          // Rows missing either date are skipped.
          if (!string.IsNullOrWhiteSpace(startDate) && !string.IsNullOrWhiteSpace(endDate))
          {
            warrantyList.Add(new Helper.Warranty
            {
              ServiceType = serviceType.Replace("&nbsp", string.Empty).Replace(";", string.Empty).Trim(),
              WarrantyStartDate = ParseDate(startDate, Manufacturer.Hpe),
              WarrantyEndDate = ParseDate(endDate, Manufacturer.Hpe)
            });
          }
        }
      }
      catch (Exception)
      {
        throw new ScrapingException("Parsing error", new Exception("Cannot parse 'https://support.hpe.com/hpsc/wc/public/find?" + post + "'"), false);
      }
      return warrantyList;
    }

    /// <summary>
    /// EndDate and StartDate are returned using this format: 'April 10, 2019'
    /// </summary>
    /// <param name="serial"></param>
    /// <param name="systemSku"></param>
    /// <returns></returns>
    private List<Helper.Warranty> GetHpWarranty(string serial, string systemSku)
    {
      // Scrapes the HP warranty result page by serial and SKU. Returns an empty list when the base
      // panel has no labels. Any failure, including a connection error, becomes 'Parsing error'
      // with the proxy hint.
      if (string.IsNullOrWhiteSpace(serial))
      {
        throw new ScrapingException("No serial found", null, true);
      }
      if (string.IsNullOrWhiteSpace(systemSku))
      {
        throw new ScrapingException("No systemSku found", null, true);
      }

      string url = "https://support.hp.com/us-en/warrantyresult" + "?serialNo=" + serial + "&sku=" + systemSku;
      try
      {
        var warrantyList = new List<Helper.Warranty>();
        var doc = this.GetHtmlDocumentFromUrl(url, null);

        var rows = doc.DocumentNode.SelectNodes("//div[@id='warrantyResultBase']//span[contains(@class, 'key')]");
        if (rows == null || rows.Count <= 0)
        {
          return warrantyList;
        }

        // The base panel is read first, then the numbered extended panels.
        CollectHpWarranties(warrantyList, rows);

        // Reads panelExtendedAdditional_1, _2 and so on until one has no labels. hasMoreData only
        // lets the first pass run; resultIterator keeps the loop going while each panel is found.
        // With panels 1 and 2 present, resultCounter goes 1, 2, 3 and the loop stops when panel 3
        // is missing.
        var hasMoreData = true;
        bool resultIterator = false;
        var resultCounter = 1;
        while (hasMoreData || resultIterator)
        {
          hasMoreData = false;
          rows = doc.DocumentNode.SelectNodes("//div[@id='panelExtendedAdditional_" + resultCounter + "']//span[contains(@class, 'key')]");
          if (rows != null && rows.Count > 0)
          {
            resultCounter++;
            resultIterator = true;
            CollectHpWarranties(warrantyList, rows);
          }
          else
          {
            resultIterator = false;
          }
        }
        return warrantyList;
      }
      catch (Exception)
      {
        throw new ScrapingException("Parsing error", new Exception("Cannot parse '" + url + "'" + (this.Proxy != null ? "\r\nTry increasing the 'time-out' value for proxy connections." : string.Empty)), false);
      }
    }

    /// <summary>
    /// Collects warranties from label spans. Each 'start date', 'end date' or 'service type' label
    /// takes its value from the first col-lg-17 div under the node four levels above the label. The
    /// three values persist across labels and rows, and a warranty is added once all three are
    /// non-blank, after which they reset. A later label of the same kind overwrites an earlier
    /// value, and a set still incomplete at the end is dropped.
    /// </summary>
    private static void CollectHpWarranties(List<Helper.Warranty> warrantyList, HtmlNodeCollection rows)
    {
      var startDate = string.Empty;
      var endDate = string.Empty;
      var serviceType = string.Empty;
      foreach (var row in rows)
      {
        for (int column = 0; column < row.ChildNodes.Count; column++)
        {
          // Tabs and CRLF pairs are removed before the case-insensitive label comparison.
          var currentText = row.ChildNodes[column].InnerText.Replace("\t", string.Empty).Replace("\r\n", string.Empty).Trim();
          if (string.Equals(currentText, "start date", StringComparison.InvariantCultureIgnoreCase))
          {
            // A label with no such div makes First throw, which the calling method turns into
            // 'Parsing error'.
            startDate = row.ChildNodes[column].SelectNodes("../../../..//div[contains(@class, 'col-lg-17')]").First().InnerText.Replace("\t", string.Empty).Replace("\r\n", string.Empty).Trim();
          }
          else if (string.Equals(currentText, "end date", StringComparison.InvariantCultureIgnoreCase))
          {
            endDate = row.ChildNodes[column].SelectNodes("../../../..//div[contains(@class, 'col-lg-17')]").First().InnerText.Replace("\t", string.Empty).Replace("\r\n", string.Empty).Trim();
          }
          else if (string.Equals(currentText, "service type", StringComparison.InvariantCultureIgnoreCase))
          {

            serviceType = row.ChildNodes[column].SelectNodes("../../../..//div[contains(@class, 'col-lg-17')]").First().InnerText.Replace("\t", string.Empty).Replace("\r\n", string.Empty).Trim();
          }

          // The check runs after every child node, so a warranty is recorded as soon as its third
          // value arrives.
          if (!string.IsNullOrWhiteSpace(startDate) && !string.IsNullOrWhiteSpace(endDate) && !string.IsNullOrWhiteSpace(serviceType))
          {
            warrantyList.Add(new Helper.Warranty
            {
              ServiceType = serviceType,
              WarrantyStartDate = ParseDate(startDate, Manufacturer.Hp),
              WarrantyEndDate = ParseDate(endDate, Manufacturer.Hp)
            });
            startDate = string.Empty;
            endDate = string.Empty;
            serviceType = string.Empty;
          }
        }
      }
    }

    /// <summary>
    /// Batch lookup through the HP warranty API, returning results keyed by AssetID. Builds the
    /// JSON request body, then gets or reuses a bearer token. More than five assets go through the
    /// asynchronous job endpoint; fewer use the direct query endpoint. An empty list returns an
    /// empty dictionary without any request.
    /// </summary>
    public Dictionary<string, Helper.AssetWarranty> GetWarrantyHp(List<IAsset> assetList, string instanceId)
    {
      var retVal = new Dictionary<string, Helper.AssetWarranty>();
      if (assetList.Count <= 0)
      {
        return retVal;
      }

      var body = new StringBuilder();
      body.Append('[');
      foreach (var asset in assetList)
      {
        try
        {
          // The SKU is cut at the first '#', e.g. 'ABC123#XYZ' becomes 'ABC123'. A null SKU or
          // serial throws inside the try and becomes 'Parsing error'.
          var cleanSKU = asset.SystemSKU.Contains(@"#") ? asset.SystemSKU.Substring(0, asset.SystemSKU.IndexOf('#')) : asset.SystemSKU;
          // Each object is followed by a comma; the one after the last object is removed below.
          body.Append("{\"sn\": \"" + asset.SerialNumber.Trim() + "\",\"pn\": \"" + cleanSKU + "\"},");
        }
        catch (Exception)
        {
          throw new ScrapingException("Parsing error", new Exception("Cannot parse HP Serial"), false);
        }
      }
      // Removes the trailing comma. The list is non-empty here, so at least one object was
      // written.
      body.Remove(body.Length - 1, 1);
      body.Append(']');

      string authenticationToken;

      //use last known authenticationToken if still valid
      if (this.hpAuthentification.Any() && this.hpAuthentification.First().Value > this.dateTimeService.GetDatabaseDateTime())
      {
        // The cached token is reused while its stored expiry, 50 minutes after it was fetched, is
        // later than the current database time.
        authenticationToken = this.hpAuthentification.First().Key;
        if (string.IsNullOrWhiteSpace(authenticationToken))
        {
          throw new ScrapingException("Connection error", new Exception("Cannot retrieve hp authentication token" + (this.Proxy != null ? "\r\nTry increasing the 'time-out' value for proxy connections." : string.Empty)), false);
        }
      }
      else
      {
        //retrieve new authenticationToken if previous one is over
        try
        {
          using (var wb = new ProxyWebClient(this))
          {
            // Requests a client_credentials token with the warranty scope as a form post.
            string post = "apiKey=<HP_API_KEY>&apiSecret=<HP_API_SECRET>&grantType=client_credentials&scope=warranty";

            wb.Headers[HttpRequestHeader.Accept] = "application/json";
            wb.Headers[HttpRequestHeader.ContentType] = "application/x-www-form-urlencoded";
            wb.Headers["X-Instance-Id"] = instanceId;

            var requestToken = wb.UploadString("https://css.api.hp.com/oauth/v1/token", post);
            // A response without access_token leaves authenticationToken null, which the check
            // below rejects.
            JsonConvert.DeserializeObject<Dictionary<string, string>>(requestToken).TryGetValue("access_token", out authenticationToken);

            if (string.IsNullOrWhiteSpace(authenticationToken))
            {
              throw new ScrapingException("Connection error", new Exception("Cannot retrieve hp authentication token" + (this.Proxy != null ? "\r\nTry increasing the 'time-out' value for proxy connections." : string.Empty)), false);
            }

            this.hpAuthentification.Clear();
            // Only the newest token is cached, with its expiry set 50 minutes after it was
            // obtained, by database time.
            this.hpAuthentification.Add(authenticationToken, this.dateTimeService.GetDatabaseDateTime().AddMinutes(50.0));
          }
        }
        catch (Exception)
        {
          // Any failure while fetching the token, including the check above, surfaces as the same
          // 'Connection error'.
          throw new ScrapingException("Connection error", new Exception("Cannot retrieve hp authentication token" + (this.Proxy != null ? "\r\nTry increasing the 'time-out' value for proxy connections." : string.Empty)), false);
        }
      }
      // Six or more assets go through the job endpoint; one to five use a single synchronous
      // query.
      return assetList.Count > 5
        ? this.GetHPResultFromApiJob(assetList, body.ToString(), authenticationToken, instanceId)
        : this.GetHPResultFromApi(assetList, body.ToString(), authenticationToken, instanceId);
    }

    /// <summary>
    /// Submits the body as a bulk job, polls until the job reports a status, then downloads the
    /// results. Results are matched to assets by position, so the i-th result must belong to the
    /// i-th asset in assetList. A job with an empty id returns an empty dictionary, and a final
    /// status other than 'completed' throws.
    /// </summary>
    private Dictionary<string, Helper.AssetWarranty> GetHPResultFromApiJob(List<IAsset> assetList, string body, string authenticationToken, string instanceId)
    {
      Helper.hpJob job = null;
      //Proccess of retrieving hp warranties in bulk
      try
      {
        using (var wb = new ProxyWebClient(this))
        {
          wb.Headers[HttpRequestHeader.Accept] = "application/json";
          wb.Headers[HttpRequestHeader.ContentType] = "application/json";
          wb.Headers["Authorization"] = "Bearer " + authenticationToken;
          wb.Headers["X-Instance-Id"] = instanceId;
          var queryResult = wb.UploadString("https://css.api.hp.com/productWarranty/v2/jobs", body);
          job = JsonConvert.DeserializeObject<Helper.hpJob>(queryResult);
        }
      }
      catch (WebException wex)
      {
        // An HTTP 429 is recognised from the status text in the exception message and reported as
        // the HP call limit being exceeded; other failures get the generic message with the proxy
        // hint.
        if (wex.Status == WebExceptionStatus.ProtocolError && wex.Message.Contains("(429)"))
        {
          throw new ScrapingException("Connection error", new Exception("Cannot retrieve HP warranty results. Number of calls to the HP warranty server has exceeded the maximum allowed by HP."), false);
        }
        else
        {
          throw new ScrapingException("Connection error", new Exception("Cannot retrieve HP warranty results" + (this.Proxy != null ? "\r\nTry increasing the 'time-out' value for proxy connections." : string.Empty)), false);
        }
      }
      catch (Exception)
      {
        throw new ScrapingException("Connection error", new Exception("Cannot retrieve HP warranty results" + (this.Proxy != null ? "\r\nTry increasing the 'time-out' value for proxy connections." : string.Empty)), false);
      }

      var estimatedTime = job.estimatedTime;

      // Guid.Empty means no job was created, so nothing is polled.
      if (job.jobId != Guid.Empty)
      {
        // poll for result
        Helper.hpJobResult result = new Helper.hpJobResult();
        // Polls until the job result carries a non-empty status. Before each request it sleeps for
        // the estimatedTime the server last reported, starting with the estimate from the job
        // submission.
        while (string.IsNullOrEmpty(result.status))
        {
          Thread.Sleep(estimatedTime);

          using (ProxyWebClient hpApiFollowupCall = new ProxyWebClient(this))
          {
            hpApiFollowupCall.Headers[HttpRequestHeader.Accept] = "application/json";
            hpApiFollowupCall.Headers[HttpRequestHeader.ContentType] = "application/json";
            hpApiFollowupCall.Headers["Authorization"] = "Bearer " + authenticationToken;
            hpApiFollowupCall.Headers["X-Instance-Id"] = instanceId;
            // Poll and result responses are read as gzip-compressed JSON. If the stream is null,
            // result is left unchanged and the loop polls again.
            using (Stream zippedStream = hpApiFollowupCall.OpenRead("https://css.api.hp.com/productWarranty/v2/jobs/" + job.jobId.ToString()))
            {
              if (zippedStream != null)
              {
                using (GZipStream decompressedStream = new GZipStream(zippedStream, CompressionMode.Decompress))
                {
                  result = JsonConvert.DeserializeObject<Helper.hpJobResult>(new StreamReader(decompressedStream).ReadToEnd());
                }
              }
            }
          }
          estimatedTime = result.estimatedTime;
        }

        // The status is compared case-insensitively.
        if (string.Equals(result.status, "completed", StringComparison.InvariantCultureIgnoreCase))
        {

          List<Helper.HPWarrantyObject> warranties;
          using (ProxyWebClient hpApicall = new ProxyWebClient(this))
          {
            hpApicall.Headers[HttpRequestHeader.Accept] = "application/json";
            hpApicall.Headers[HttpRequestHeader.ContentType] = "application/json";
            hpApicall.Headers["Authorization"] = "Bearer " + authenticationToken;
            hpApicall.Headers["X-Instance-Id"] = instanceId;
            warranties = new List<Helper.HPWarrantyObject>();
            using (Stream zippedStream = hpApicall.OpenRead(string.Format("https://css.api.hp.com/productWarranty/v2/jobs/{0}/results", result.jobId)))
            {
              if (zippedStream != null)
              {
                using (GZipStream decompressedStream = new GZipStream(zippedStream, CompressionMode.Decompress))
                {
                  warranties = JsonConvert.DeserializeObject<List<Helper.HPWarrantyObject>>(new StreamReader(decompressedStream).ReadToEnd());
                }
              }
            }
          }
          var assetWarranties = new Dictionary<string, Helper.AssetWarranty>();
          // Dictionary.Add throws on a repeated AssetID, and warranties[i] throws if the API
          // returns fewer results than assets.
          for (var i = 0; i < assetList.Count; i++)
          {
            var warrantyList = GetWarrantiesFromHPWarrantyResult(assetList[i], warranties[i]);

            assetWarranties.Add(assetList[i].AssetID, new Helper.AssetWarranty
            {
              Asset = assetList[i],
              Warranties = warrantyList
            });
          }
          return assetWarranties;
        }
        else
        {
          throw new ScrapingException("Connection error", new Exception("Cannot retrieve HP warranty results. The HP API returned an error"), false);
        }
      }
      // Reached only when the job id was empty.
      return new Dictionary<string, Helper.AssetWarranty>();
    }

    /// <summary>
    /// Sends the body to the synchronous query endpoint and maps the results to assets by position.
    /// Network and JSON errors here are not wrapped in ScrapingException.
    /// </summary>
    private Dictionary<string, Helper.AssetWarranty> GetHPResultFromApi(List<IAsset> assetList, string body, string authenticationToken, string instanceId)
    {
      var assetWarranties = new Dictionary<string, Helper.AssetWarranty>();
      using (var wb = new ProxyWebClient(this))
      {
        wb.Headers[HttpRequestHeader.Accept] = "application/json";
        wb.Headers[HttpRequestHeader.ContentType] = "application/json";
        wb.Headers["Authorization"] = "Bearer " + authenticationToken;
        wb.Headers["X-Instance-Id"] = instanceId;
        var response = wb.UploadString("https://css.api.hp.com/productWarranty/v2/queries", body);
        var warranties = JsonConvert.DeserializeObject<List<Helper.HPWarrantyObject>>(response);
        // Expects one result per asset, in request order; a repeated AssetID makes Dictionary.Add
        // throw.
        for (var i = 0; i < assetList.Count; i++)
        {
          var warrantyList = GetWarrantiesFromHPWarrantyResult(assetList[i], warranties[i]);

          assetWarranties.Add(assetList[i].AssetID, new Helper.AssetWarranty
          {
            Asset = assetList[i],
            Warranties = warrantyList
          });
        }
      }
      return assetWarranties;
    }

    /// <summary>
    /// Converts one API result into warranties, one per offer. When the result has no offers, the
    /// asset is added to WarrantyScanService.normalWarrantyRequests as a NormalWarranty, unless an
    /// entry for its AssetUnique already exists; GetWarranty's HP case removes that entry.
    /// </summary>
    private static List<Helper.Warranty> GetWarrantiesFromHPWarrantyResult(IAsset asset, Helper.HPWarrantyObject warranty)
    {
      var warranties = new List<Helper.Warranty>();
      if ((warranty.offers == null) || (warranty.offers.Count == 0))
      {
        if (!WarrantyScanService.normalWarrantyRequests.ContainsKey(asset.AssetUnique))
        {
          WarrantyScanService.normalWarrantyRequests.TryAdd(asset.AssetUnique, new Helper.NormalWarranty(asset, true, false));
        }
      }
      if (warranty.offers != null)
      {
        foreach (var offer in warranty.offers)
        {
          warranties.Add(new Helper.Warranty
          {
            WarrantyStartDate = offer.serviceObligationLineItemStartDate == null ? (DateTime?)null : DateTime.Parse(offer.serviceObligationLineItemStartDate),
            WarrantyEndDate = offer.serviceObligationLineItemEndDate == null ? (DateTime?)null : DateTime.Parse(offer.serviceObligationLineItemEndDate),
            ServiceType = offer.offerDescription,
          });
        }
      }
      return warranties;
    }

    /// <summary>
    /// Looks up IBM warranty pages by serial and the first four characters of the model. Falls back
    /// to the Lenovo lookup when the site reports the machine as unknown or the result table cannot
    /// be parsed. A blank serial or model, or a model shorter than four characters, throws before
    /// any request.
    /// </summary>
    private List<Helper.Warranty> GetWarrantyIbm(string serial, string model, IAsset asset)
    {
      if (string.IsNullOrWhiteSpace(serial) || string.IsNullOrWhiteSpace(model))
      {
        throw new ScrapingException("No serial or model found", null, true);
      }

      if (model.Length < 4)
      {
        throw new ScrapingException("Invalid model", null, true);
      }

      model = model.Substring(0, 4);
      var url = @"https://www-947.ibm.com/support/entry/portal/!ut/p/b1/04_SjzS2NDUzMbMws9SP0I_KSyzLTE8syczPS8wB8aPM4o3dnY28Q5xDAkNNvYwMPEPcTcwC_cKM_V1NgQoigQoMcABHA0L6w_Wj8CkxMDCDKsBjhZ9Hfm6qfm5UjqWnrqMiADKoad0!/dl4/d5/L2dJQSEvUUt3QS80SmtFL1o2XzNHQzJLVENUUVU1SjIwSVRHNDZRTlYzNEEx/?type=" + model + "&serial=" + serial;
      var doc = this.GetHtmlDocumentFromUrl(url, null);
      doc.OptionFixNestedTags = true; // need to fix the HTML
      var errorText = doc.DocumentNode.SelectNodes(@"//p[@class=""ibm-error""]/strong");
      if (errorText != null)
      {
        foreach (var error in errorText)
        {
          // Error paragraphs mentioning JavaScript or missing parts information are ignored; the
          // first other error decides the outcome.
          if (!error.InnerText.ToLowerInvariant().Contains("javascript") && !error.InnerText.ToLowerInvariant().Contains("no parts information found"))
          {
            if (error.InnerText.Contains(@"MachineTypeSerialNotFound"))
            {
              // An unknown machine type and serial is retried through the Lenovo lookup with an
              // empty alternative type.
              return this.GetWarrantyLenovo(serial, model, string.Empty, asset);
            }
            else
            {
              throw new ScrapingException("Invalid serial or model", null, true);
            }
          }
        }
      }
      var warrantyList = new List<Helper.Warranty>();
      try
      {
        // The first tbody of the results table is skipped. A missing table makes SelectNodes
        // return null, which throws and sends the lookup to the Lenovo fallback.
        foreach (var row in doc.DocumentNode.SelectNodes(@"//table[@summary=""Warranty results""]/tbody[position()>1]"))
        {
          var cols = row.SelectNodes("tr/td");
          // Rows with fewer than four cells are ignored. Cell 1 holds the end date, cell 2 the
          // country and cell 3 the service type.
          if (cols.Count >= 4)
          {
            var type = cols[3].InnerHtml;
            // The service type is the text after the last <br> in the cell, e.g. 'Type<br>Onsite'
            // gives pos 8 and 'Onsite'.
            var pos = type.LastIndexOf(@"<br>", StringComparison.InvariantCultureIgnoreCase) + @"<br>".Length;

            var w = new Helper.Warranty
            {
              WarrantyEndDate = ParseDate(cols[1].InnerText.Trim(), Manufacturer.Ibm),
              PurchaseCountry = cols[2].InnerText.Trim(),
              ServiceType = type.Substring(pos, type.Length - pos).Trim()
            };
            warrantyList.Add(w);
          }
        }
        return warrantyList;
      }
      catch (Exception)
      {
        // Any parsing failure, including a date in the wrong format, retries through the Lenovo
        // lookup with no alternative type, so the caller gets Lenovo results or Lenovo errors.
        return this.GetWarrantyLenovo(serial, model, null, asset);
      }
    }

    /// <summary>
    /// Reads the Fujitsu warranty page for a serial and takes the start date, end date and service
    /// type from the inputs with ids Firstuse, WarrantyEndDate and STyp. Returns at most one
    /// warranty, and only if at least one of the three values was found; otherwise the list is
    /// empty.
    /// </summary>
    public List<Helper.Warranty> GetWarrantyFujitsu(string serial)
    {
      // The cookie container is passed to the single GET request and discarded afterwards.
      CookieContainer cookies = new CookieContainer();
      bool foundedResult;
      List<Helper.Warranty> warrantyList = new List<Helper.Warranty>();
      string url = "https://support.ts.fujitsu.com/Adler/Default.aspx?Lng=com&GotoDiv=Warranty/WarrantyStatus&DivID=indexwarranty&GotoUrl=IndexWarranty&Ident=" + serial;

      try
      {
        var warrantyObject = new Helper.Warranty();
        foundedResult = false;
        // Every failure, including a connection error or a page with no inputs, becomes 'Parsing
        // error' with the proxy hint.
        var currentDocument = GetHtmlDocumentFromUrl(url, cookies);

        var inputFirstUse = currentDocument.DocumentNode.SelectNodes(".//input").FirstOrDefault(node => node.Id == "Firstuse");
        if (inputFirstUse != null && inputFirstUse.Attributes.Contains("Value"))
        {
          warrantyObject.WarrantyStartDate = ParseDate(inputFirstUse.Attributes["Value"].Value.Trim(), Manufacturer.Fujitsu);
          foundedResult = true;
        }

        var inputEndDate = currentDocument.DocumentNode.SelectNodes(".//input").FirstOrDefault(node => node.Id == "WarrantyEndDate");
        if (inputEndDate != null && inputEndDate.Attributes.Contains("Value"))
        {
          warrantyObject.WarrantyEndDate = ParseDate(inputEndDate.Attributes["Value"].Value.Trim(), Manufacturer.Fujitsu);
          foundedResult = true;
        }

        var inputServiceType = currentDocument.DocumentNode.SelectNodes(".//input").FirstOrDefault(node => node.Id == "STyp");
        if (inputServiceType != null && inputServiceType.Attributes.Contains("Value"))
        {
          warrantyObject.ServiceType = inputServiceType.Attributes["Value"].Value.Replace("&nbsp", string.Empty).Replace(";", string.Empty).Trim();
          foundedResult = true;
        }

        if (foundedResult)
        {
          warrantyList.Add(warrantyObject);
        }
      }
      catch (Exception)
      {
        throw new ScrapingException("Parsing error", new Exception("Cannot parse '" + url + "'" + (this.Proxy != null ? "\r\nTry increasing the 'time-out' value for proxy connections." : string.Empty)), false);
      }
      return warrantyList;
    }
    /// <summary>
    /// Posts the serial to the dynabook warranty endpoint, strips HTML tags from the response and
    /// reads the remaining JSON through an XML view to fill one warranty. Connection errors occur
    /// before the try and surface as the 'Connection error' from GetHtmlDocumentFromUrl. Any parse
    /// failure, including a missing element, becomes 'Parsing error'.
    /// </summary>
    private List<Helper.Warranty> GetWarrantyToshiba(string serial)
    {
      string content = "sno=" + serial;
      var doc = this.GetHtmlDocumentFromUrl("https://support.dynabook.com/support/warrantyResults", content, null);

      try
      {
        // Collapses quote sequences that sit next to escaped quotes, then removes every tag,
        // leaving the JSON text for the reader below.
        var cleanJsonString = Regex.Replace(doc.DocumentNode.OuterHtml.Replace("\\\"\"", "\\\"").Replace("\"\\\"", "\\\""), @"<[^>]*>", string.Empty);
        // The string's chars are copied into bytes, two per char in the machine's byte order, for
        // the JSON reader.
        byte[] bytes = new byte[cleanJsonString.Length * sizeof(char)];
        Buffer.BlockCopy(cleanJsonString.ToCharArray(), 0, bytes, 0, bytes.Length);

        XmlDocument xmlResult;
        using (var jsonReader = JsonReaderWriterFactory.CreateJsonReader(bytes, new XmlDictionaryReaderQuotas()))
        {
          // With XmlResolver null, loading resolves no external resources.
          xmlResult = new XmlDocument { XmlResolver = null };
          xmlResult.Load(jsonReader);
        }
        return new List<Helper.Warranty>
        {
          new Helper.Warranty
          {
            // Only the first element with each name is used; a missing element throws and becomes
            // the parsing error.
            PurchaseCountry = xmlResult.GetElementsByTagName("countryPurchased")[0].InnerText,
            ServiceType = xmlResult.GetElementsByTagName("warranty")[0].InnerText,
            ShipDate = ParseDate(xmlResult.GetElementsByTagName("shipDate")[0].InnerText, Manufacturer.Toshiba),
            WarrantyStartDate = ParseDate(xmlResult.GetElementsByTagName("warOnsiteDate")[0].InnerText, Manufacturer.Toshiba),
            WarrantyEndDate = ParseDate(xmlResult.GetElementsByTagName("warrantyExpiryDate")[0].InnerText, Manufacturer.Toshiba)
          }
        };
      }
      catch (Exception)
      {
        throw new ScrapingException("Parsing error", new Exception("Cannot parse 'https://support.dynabook.com/support/warrantyResults'" + (this.Proxy != null ? "\r\nTry increasing the 'time-out' value for proxy connections." : string.Empty)), false);
      }
    }

    /// <summary>
    /// GETs a page and parses it as HTML. Reading stops at the end of the stream or once at least
    /// 262144 characters have been collected, so long pages are cut off: a read of 100000
    /// characters followed by one of 200000 stops at 300000. Any failure is wrapped as 'Connection
    /// error' with the elapsed database time.
    /// </summary>
    private HtmlDocument GetHtmlDocumentFromUrl(string url, CookieContainer cookies)
    {
      string src;
      var now = this.dateTimeService.GetDatabaseDateTime();

      try
      {

        var req = WebRequest.Create(url) as HttpWebRequest;
        // A null container sends the request without cookie handling.
        req.CookieContainer = cookies;
        req.Method = @"GET";
        req.Proxy = this.Proxy;
        req.Timeout = this.TimeOut;

        src = string.Empty;
        using (var resp = req.GetResponse() as HttpWebResponse)
        {
          using (StreamReader sr = new StreamReader(resp.GetResponseStream()))
          {
            var buffer = new char[262144 + 1];
            int data;

            do
            {
              data = sr.Read(buffer, 0, 262144);
              if (data <= 0)
              {
                break;
              }
              src += new string(buffer, 0, data);
            } while (src.Length < 262144);
          }
        }
        // OptionFixNestedTags is set before LoadHtml so that it applies while the page is parsed.
        var doc = new HtmlDocument { OptionFixNestedTags = true };
        doc.LoadHtml(src);
        return doc;
      }
      catch (Exception ex)
      {
        throw new ScrapingException($"Connection error (elapsed time: {(this.dateTimeService.GetDatabaseDateTime() - now)})", ex, false);
      }
    }
    /// <summary>
    /// POSTs form data and parses the reply as HTML, with the same read limit and error wrapping as
    /// the GET variant.
    /// </summary>
    private HtmlDocument GetHtmlDocumentFromUrl(string url, string post, CookieContainer cookies)
    {
      var now = this.dateTimeService.GetDatabaseDateTime();
      try
      {
        var req = WebRequest.Create(url) as HttpWebRequest;
        // The body is encoded with Encoding.Default, and ContentLength is set to that byte count
        // before the request stream is opened.
        var data = Encoding.Default.GetBytes(post);
        req.Method = @"POST";
        req.ContentType = @"application/x-www-form-urlencoded";
        req.ContentLength = data.Length;
        req.Proxy = this.Proxy;
        req.CookieContainer = cookies;
        req.Timeout = this.TimeOut;

        // The request body is written and closed before GetResponse is called.
        using (System.IO.Stream stream = req.GetRequestStream())
        {
          stream.Write(data, 0, data.Length);
          stream.Flush();
        }
        var respData = string.Empty;

        using (var resp = req.GetResponse() as HttpWebResponse)
        {
          using (StreamReader sr = new StreamReader(resp.GetResponseStream()))
          {
            var buffer = new char[262144 + 1];
            int amount;

            do
            {
              amount = sr.Read(buffer, 0, 262144);
              if (amount <= 0)
              {
                break;
              }
              respData += new string(buffer, 0, amount);
            } while (respData.Length < 262144);
          }
        }

        var doc = new HtmlDocument { OptionFixNestedTags = true };
        doc.LoadHtml(respData);
        return doc;
      }
      catch (Exception ex)
      {
        throw new ScrapingException($"Connection error (elapsed time: {(this.dateTimeService.GetDatabaseDateTime() - now)})", ex, false);
      }
    }
    #endregion Public Methods

    #region Private Methods
    /// <summary>
    /// Converts vendor date text to DateTime using a fixed format per manufacturer and the
    /// invariant culture. Blank input returns null, and a manufacturer without a case returns
    /// DateTime.MinValue. Text that does not match the format throws FormatException, which the
    /// callers turn into their parsing errors.
    /// </summary>
    private static DateTime? ParseDate(string strDate, Manufacturer sourceDate)
    {
      if (string.IsNullOrWhiteSpace(strDate))
      {
        return null;
      }
      string format;
      switch (sourceDate)
      {
        case Manufacturer.Dell:
          format = @"yyyy-MM-ddTHH:mm:ss";
          break;
        case Manufacturer.HpMonitor:
        case Manufacturer.Fujitsu:
          format = @"yyyy-MM-dd";
          break;
        case Manufacturer.Hpe:
          // Hpe uses abbreviated month names and an unpadded day, e.g. 'Apr 5, 2019'.
          format = @"MMM d, yyyy";
          break;
        case Manufacturer.Hp:
          format = @"MMMM dd, yyyy";
          break;
        case Manufacturer.Lenovo:
          format = @"yyyy-MM-dd";
          break;
        case Manufacturer.Ibm:
          format = @"yyyy-MM-dd";
          break;
        case Manufacturer.Toshiba:
          format = @"yyyy-MM-dd";
          // Toshiba values keep only the text before the first space, e.g. '2019-04-10 00:00:00'
          // becomes '2019-04-10'; text with no space throws ArgumentOutOfRangeException.
          strDate = strDate.Remove(strDate.IndexOf(' '));
          break;
        default:
          return DateTime.MinValue;
      }
      return DateTime.ParseExact(strDate, format, CultureInfo.InvariantCulture);
    }
    /// <summary>
    /// Builds the vendor lookup arguments from the asset. For Lenovo and IBM, the model is the text
    /// between '-[' and ']-' when both appear in that order: 'X -[2347AB1]- Y' gives start 4, end
    /// 11 and model '2347AB1'. Otherwise the whole model is used. The serial, plus the model and
    /// SKU for Lenovo and IBM, is trimmed, so a null value throws here.
    /// </summary>
    private static string[] GetArguments(IAsset asset, Manufacturer manufacturer)
    {
      switch (manufacturer)
      {
        case Manufacturer.Lenovo:
        case Manufacturer.Ibm:
          string model = asset.Model;
          int start = model.IndexOf(@"-[", StringComparison.Ordinal);
          int end = model.IndexOf(@"]-", StringComparison.Ordinal);
          if (start >= 0 && end >= 0 && end > start)
          {
            start += @"-[".Length;
            model = asset.Model.Substring(start, end - start);
          }
          return new[] { asset.SerialNumber.Trim(), model.Trim(), asset.SystemSKU.Trim() };
        case Manufacturer.HpMonitor:
          return new[] { asset.SerialNumber.Trim(), asset.SystemSKU, asset.Model };
        case Manufacturer.Hp:
          return new[] { asset.SerialNumber.Trim(), asset.SystemSKU };
        default:
          return new[] { asset.SerialNumber.Trim() };
      }
    }
    /// <summary>
    /// Classifies the asset by testing its lowercased manufacturer string in a fixed order: Dell,
    /// with Alienware and EqualLogic, then Lenovo, IBM, Fujitsu, Toshiba and finally HP. Order
    /// matters because the HP test matches any string containing 'hp', so earlier vendors win;
    /// 'Lenovo HP' is Lenovo. A null asset or a blank manufacturer gives Unknown.
    /// </summary>
    private static Manufacturer GetManufacturer(IAsset asset)
    {
      string manufacturer = asset?.Manufacturer?.ToLowerInvariant();
      if (string.IsNullOrWhiteSpace(manufacturer))
      {
        return Manufacturer.Unknown;
      }

      if (manufacturer.Contains(@"dell") || manufacturer.Contains("alienware") || manufacturer.Contains("equallogic"))
      {
        return Manufacturer.Dell;
      }

      if (manufacturer.Contains(@"lenovo") || manufacturer == "len")
      {
        return Manufacturer.Lenovo;
      }

      if (manufacturer.Contains(@"ibm"))
      {
        return Manufacturer.Ibm;
      }

      if (manufacturer.Contains(@"fujitsu"))
      {
        return Manufacturer.Fujitsu;
      }

      if (manufacturer.Contains(@"toshiba") || manufacturer == "tos")
      {
        return Manufacturer.Toshiba;
      }

      // 'hwp', like 'len' and 'tos', must match the whole string; the other tests match anywhere
      // in it.
      if (manufacturer.Contains(@"hewlett") || manufacturer.Contains(@"packard") || manufacturer.Contains(@"hp") || manufacturer == "hwp")
      {
        return Manufacturer.Hp;
      }

      return Manufacturer.Unknown;
    }
    #endregion Private Methods

    #region Public Static Methods
    /// <summary>
    /// True for every manufacturer GetManufacturer recognises, which is the same set GetWarranty
    /// dispatches on.
    /// </summary>
    public static bool SupportedManufacturer(IAsset asset)
    {
      return GetManufacturer(asset) != Manufacturer.Unknown;
    }
    public static bool SupportedMonitorManufacturer(IAsset asset)
    {
      var manufacturer = GetManufacturer(asset);
      return manufacturer == Manufacturer.HpMonitor || manufacturer == Manufacturer.Hp;
    }
    /// <summary>
    /// Only Hp assets qualify for the GetWarrantyHp batch path.
    /// </summary>
    public static bool BatchSupportedManufacturer(IAsset asset)
    {
      var manufacturer = GetManufacturer(asset);
      return manufacturer == Manufacturer.Hp;
    }
    #endregion Public Static Methods

    #region Private Classes

    /// <summary>
    /// WebClient that applies the owner's current TimeOut and Proxy to every request it creates.
    /// </summary>
    private sealed class ProxyWebClient : WebClient
    {
      private readonly IHasProxySettings scraper;

      public ProxyWebClient(IHasProxySettings scraper)
      {
        this.scraper = scraper;
      }
      protected override WebRequest GetWebRequest(Uri address)
      {
        var result = base.GetWebRequest(address);
        // The values are read from the owner when each request is created, not when the client is
        // built, so SetProxy changes reach clients that already exist.
        result.Timeout = this.scraper.TimeOut;
        result.Proxy = this.scraper.Proxy;
        return result;
      }
    }

    #region Exceptions
    /// <summary>
    /// Error raised by the lookups in this class. Message appends the inner exception's message,
    /// e.g. 'Parsing error: Cannot parse ...'. Incomplete and LogException are carried to callers,
    /// and GetWarranty uses LogException to decide whether the full exception is logged.
    /// </summary>
    public class ScrapingException : Exception
    {
      public ScrapingException(string message, Exception innerEx, bool incomplete, bool logException = true)
        : base(message, innerEx)
      {
        this.Incomplete = incomplete;
        this.LogException = logException;
      }
      public override string Message => base.Message + (this.InnerException == null ? string.Empty : $": {this.InnerException.Message}");
      public bool Incomplete { get; }
      public bool LogException { get; }
    }
    #endregion Exceptions
    #endregion Private Classes
  }
}
