/*
 * Three rich text kinds coded as int 0, 1 and 2.
 */
namespace LoPolis.LoPolisMain.Enums
{
    public enum ModraSovaRichText : int
    {
        SSS = 0,
        NOV = 1,
        DJV = 2
    }
}
