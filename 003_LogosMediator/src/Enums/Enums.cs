/*
 * Enumerations and code constants shared by the mediator: database names, country, culture,
 * sign-in kinds and three-letter module IDs. DbName values all map to one country through
 * DbInfo.GetDbCountry.
 */
namespace Logos.Mediator.Enums
{
    /// <summary>
    /// Byte-backed, so only values from 0 to 255 can be cast to it.
    /// </summary>
    public enum DbName : byte
    {
        Slovenia = 0,
        mars = 1,
        srb = 2,
        lopolis = 3
    }

    /// <summary>
    /// Only one member, so every DbInfo.GetDbCountry result is Slovenia.
    /// </summary>
    public enum DbCountry
    {
        Slovenia = 0
    }

    public enum CultureId : byte
    {
        Slovenian_ = 0,
        Serbian_ = 1
    }

    /// <summary>
    /// Vrsta prve prijave: WinLogosNePreverjaj_ prepise zeton ze prijavljenega uporabnika.
    /// </summary>
    public enum TipLp
    {
        WinLogos_ = 0,
        WinLogosNePreverjaj_ = 1
    }

    /// <summary>
    /// Prijave z digitalnim potrdilom; 0 je prijava z geslom.
    /// </summary>
    public enum LpPrijavaTip : byte
    {
        /// <summary>
        /// Byte-backed and starting at 1. A value of 0 cast to this type matches no named member.
        /// </summary>
        WinLogosSoftwareToken = 1,
        WinLogosHardwareToken = 2,
        WinLogosCRDOP = 3
    }

    /// <summary>
    /// String codes rather than enum members; as const, each value is copied into the callers at
    /// compile time.
    /// </summary>
    public static class ModuliID
    {
        public const string ABO = "ABO";
        public const string BAN = "BAN";
        public const string DLP = "DLP";
        public const string DNV = "DNV";
        public const string KUH = "KUH";
        public const string LGS = "LGS";
        public const string LPR = "LPR";
        public const string OSK = "OSK";
        public const string PNR = "PNR";
        public const string POS = "POS";
        public const string PRI = "PRI";
        public const string PRO = "PRO";
        public const string RES = "RES";
        public const string SLT = "SLT";
        public const string SOD = "SOD";
        public const string SOL = "SOL";
        public const string SPO = "SPO";
        public const string TMP = "TMP";
        public const string TPR = "TPR";
        public const string URN = "URN";
        public const string VOB = "VOB";
        public const string WEB = "WEB";
        public const string ZDR = "ZDR";
    }
}
