using System.Management;
using Telegram.Bot;
using Telegram.Bot.Types;
using Telegram.Bot.Types.ReplyMarkups;

namespace AlarmTools
{
    /// <summary>
    /// This license code describes returned values
    /// </summary>
    public enum LicenseCode
    {
        /// <summary>
        /// OK is zero, so an unset LicenseCode reads as OK.
        /// </summary>
        OK
        , NOTFOUND
        , FAIL
    }
}
