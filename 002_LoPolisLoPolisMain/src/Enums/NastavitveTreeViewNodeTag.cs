/*
 * Byte values 0 to 4 used as tree view node tags.
 */
namespace LoPolis.LoPolisMain.Enums
{
    public enum NastavitveTreeViewNodeTag : byte
    {
        OsnovnoOkno = 0, 
        Uporabnik = 1, 
        ModulBanka = 2,
        ModulSkladisce = 3,
        SolskoLeto = 4

    }
}
