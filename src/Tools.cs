/*
 * Checks a subscription code against a company name and serial number. An expected serial is
 * derived from the company name and must equal the given serial. The code itself is decoded into a
 * year-month expiry that must lie in the future. Each outcome sets a status label and log message
 * in the returned SubscriptionDetails, and parse failures are reported as unlicensed rather than
 * thrown.
 */
using quaroNix.Data;
using System;
using System.Globalization;

namespace quaroNix
{
    public class Tools
    {
        public static SubscriptionDetails isSubscriptionActive(string company, string serial, string sbr, string product)
        {
            // These defaults are returned unchanged when the check below skips validation:
            // inactive, expiry of now, null info and a not-configured message.
            string msg = "Not Configured";
            int a = 29057, b = 11087, f = 13;
            bool isActive = false;
            DateTime expiration = DateTime.Now;
            string info = null;

            if (sbr != "1000000000000000000000001")
            {
                try
                {
                    string _company = company.ToLower();
                    int _sbr_check = 0;
                    string debug_info = null;
                    // Adds each character's code squared times f, stopping after index 64, so at
                    // most 65 characters count; the first letter plus this sum padded to at least
                    // eight digits forms the expected serial.
                    for (int i = 0; i < _company.Length; i++)
                    {
                        char c = Convert.ToChar(_company.Substring(i, 1).ToString());
                        int ascii = c;
                        if (ascii != 0 )  _sbr_check += (ascii * ascii) * f;
                        debug_info += c + ";" + ascii + ";";                        
                        if (i == 64) i = _company.Length;
                    }

                    string CarrierID = _company.Substring(0, 1) + _sbr_check.ToString("D8");
                    // The last five digits of the expected serial are subtracted from the code's
                    // first six digits, and the digits of the difference give the lengths of six
                    // numeric chunks read after the code's seventh character.
                    int CheckSum = int.Parse(CarrierID.Substring(CarrierID.Length - 5));
                    string encoded_sbr = sbr.Substring(7, sbr.Length - 7);
                    string scale_factor = (int.Parse(sbr.Substring(0, 6)) - CheckSum).ToString();
                    string sbr_parse = encoded_sbr;
                    string string_part = null;
                    string StringDate = null;
                    string debug_sbr = null;

                    // Each chunk is mapped back through a and b, with an offset that grows with i,
                    // into one character; a non-integral result becomes 'd'.
                    for (int i = 0; i < 6; i++)
                    {
                        int length = (int.Parse(scale_factor.Substring(i, 1)));
                        double value = (double)(int.Parse(sbr_parse.Substring(0, length)) - (b + (i * b))) / a;
                        char character = 'd';
                        if (value % 1 == 0)
                            character = (char)value;
                        
                            string_part = sbr_parse.Substring(0, length);
                        sbr_parse = sbr_parse.Substring(length, sbr_parse.Length - length);
                        StringDate += character.ToString();
                        debug_sbr = debug_sbr + Convert.ToInt32(length) + "=" + string_part + ";";
                    }

                    string[] formats = { "yyyyMM" };
                    // A failed parse leaves expiration at DateTime.MinValue, so the result falls
                    // into the expired branch.
                    DateTime.TryParseExact(StringDate, formats, System.Globalization.CultureInfo.InvariantCulture, DateTimeStyles.None, out expiration);
                    int diff = DateTime.Compare(expiration, DateTime.Now);

                    if (diff > 0 && CarrierID == serial)
                    {
                        isActive = true;                        
                        info = "License issued to: " + company;
                        msg = "Subscription is active. Expires: " + expiration.ToString();
                    }
                    else
                    {
                        // A future expiry with a mismatched serial is reported as unlicensed; a
                        // past or unparsable date is reported as expired whatever the serial.
                        if (diff > 0 && CarrierID != serial)
                        {
                            isActive = false;
                            company = "UNLICENSED";
                            msg = "Subscription: " + sbr + " is not valid for serial number: " + serial;
                        }
                        else
                        {
                            isActive = false;
                            company = "EXPIRED";
                            msg = "Subscription is not active: " + sbr + " subscription expired: " + expiration.ToString();
                        }
                    }

                }
                catch (Exception e)
                {
                    // Any exception, such as from a short or non-numeric code or a null or empty
                    // company, yields an unlicensed result.
                    isActive = false;
                    company = "UNLICENSED";
                    msg = "Subscription: " + sbr + " exception error: " + e.Message.ToString();
                }

            }

            return new SubscriptionDetails
            {
                isActive = isActive,
                ValidUntil = expiration,
                company = company,
                Info = info,
                Product = product,
                LogMessage = msg
            };

        }

    }
    
}
