/*
 * Declares the user record that sign-in returns. It carries UporabID, Z1 and Z2, which the other
 * IMediator calls take back, along with person and institution data, rights, and Msg with
 * MsgAction. Every property is both readable and settable.
 */
namespace Logos.Mediator
{
    /// <summary>
    /// Uporabnik, kot ga vrne prijava na strezniku.
    /// </summary>
    public interface IUporab
    {
        int UporabID { get; set; }
        long Z1 { get; set; }
        long Z2 { get; set; }
        int DelavecID { get; set; }
        string Priimek { get; set; }
        string Ime { get; set; }
        int UstanovaID { get; set; }
        string ModulPravica { get; set; }
        bool Administrator { get; set; }
        string Spol { get; set; }
        object Parm { get; set; }
        string Msg { get; set; }
        short MsgAction { get; set; }
        byte TipPrijaveID { get; set; }
        string CertifikatSerijskaStevilka { get; set; }
        long? PersonID { get; set; }
    }
}
