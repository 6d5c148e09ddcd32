using Logos.Mediator.Enums;

namespace Logos.Mediator
{
    public static class DbInfo
    {
        /// <summary>
        /// Drzava baze; vse baze, ki jih pozna DbName, so slovenske.
        /// </summary>
        public static DbCountry GetDbCountry(DbName dbName)
        {
            return DbCountry.Slovenia;
        }
    }
}
