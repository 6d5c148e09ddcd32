/*
 * Three byte enums share Release = 1 and Setup = 2; none names 0, the default value.
 */
namespace Logos_RC.DB
{
    public enum e_ModulExedatotekaTip : byte
    {
        Release = 1,
        Setup = 2
    }

    public enum e_ModulHelpdatotekaTip : byte
    {
        Release = 1,
        Setup = 2
    }

    public enum e_ModulAdvertisementTip : byte
    {
        Release = 1,
        Setup = 2
    }
}
