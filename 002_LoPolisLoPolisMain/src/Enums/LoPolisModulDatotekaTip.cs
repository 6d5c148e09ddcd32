/*
 * Byte codes for the Tip column; Updater picks executable rows by Exe2 or Exe.
 */
namespace LoPolis.LoPolisMain.Enums
{
    public enum LoPolisModulDatotekaTip : byte
    {
        None = 0,
        Exe = 1,
        Help = 2,
        Advertisement = 3,
        Exe2 = 4,
        Help2 = 5,
        Advertisement2 = 6
    }
}
