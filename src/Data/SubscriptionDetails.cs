/*
 * Holds one subscription check result: active flag, expiry, company label, display info, product
 * and log message.
 */
using System;

namespace quaroNix.Data;

public class SubscriptionDetails
{
    public bool isActive { get; set; }
    public DateTime ValidUntil { get; set; }
    public string company { get; set; }
    public string Info { get; set; }
    public string Product { get; set; }
    public string LogMessage { get; set; }
}
