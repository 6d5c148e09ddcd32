/*
 * Signed short codes: two negative values and five values from 0 to 4.
 */
namespace LoPolis.LoPolisMain.Enums
{
    #region class MsgAction
    internal enum MsgAction : short
    {
        UspesnaPrijavaRojstniDan = -2,
        UspesnaPrijava = -1,
        PrekiniPrijavo = 0,
        PrepisiZeton = 1,
        PonovnaPrijava = 2,
        PresezenoSteviloPrijav = 3,
        StatusCertifikata = 4
    }
    #endregion
}
