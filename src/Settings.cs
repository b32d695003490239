/*
 * Bound settings: company, serial key and subscription ID feed the subscription check, while the
 * rest configure a widget service and its token lifetime in minutes.
 */
namespace quaroNix
{
    public class Settings
    {
        public string Company { get; set; }
        public string Serialkey { get; set; }
        public string SubscriptionID { get; set; }
        public string AWSConnectWidgetService { get; set; }
        public string AWSConnectWidgetKeyId  { get; set; }
        public string AWSConnectWidgetPrivateKey { get; set; }
        public int AWSConnectWidgetJWTValidMinutes { get; set; }	
    }
}
