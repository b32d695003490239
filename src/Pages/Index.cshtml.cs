/*
 * Razor page model that runs the subscription check with the bound settings on each GET. It
 * exposes the result's info, message and company to the page, along with two connection-string
 * values read from configuration. A failed check is logged but does not stop the page from
 * rendering.
 */
using Microsoft.AspNetCore.Mvc.RazorPages;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;
using Microsoft.IdentityModel.Tokens;

namespace quaroNix.Pages;

public class IndexModel : PageModel
{
    private readonly ILogger<IndexModel> _logger;
    public Settings Settings { get; }
    private readonly IConfiguration _configuration;

    public IndexModel(IOptionsSnapshot<Settings> options,
        ILogger<IndexModel> logger,
        IConfiguration configuration)
    {
        // IOptionsSnapshot supplies the settings as bound for this request, so configuration
        // changes show up on later requests.
        this.Settings = options.Value;        
        _logger = logger;
        _configuration = configuration;
    }

    public string LicenseInfo { get; set; }
    public string LicenseMessage { get; set; }
    public string LicenseCompany { get; set; }
    public string EnvironmentLabel { get; set; }
    public string ManagedIdentity {  get; set; }
   
    public void OnGet()
    {
           var licenseStatus = Tools.isSubscriptionActive(this.Settings.Company, this.Settings.Serialkey, this.Settings.SubscriptionID, "soldazo-web-api");
        
        // Only inactive results are logged, but the message texts reach the page either way.
        if (!licenseStatus.isActive)
            _logger.LogInformation("LicenseMessage:" + licenseStatus.LogMessage ); 

        this.LicenseInfo  = licenseStatus.Info;
        this.LicenseMessage = licenseStatus.LogMessage;
        this.LicenseCompany = licenseStatus.company;
        EnvironmentLabel = _configuration.GetConnectionString("EnvironmentLabelFilter");      
        ManagedIdentity = _configuration.GetConnectionString("ManagedIdentity");
    }
}
