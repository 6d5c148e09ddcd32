/*
 * Carries a module id and a right id as two string properties; the one-argument constructor uses
 * the module id for both.
 */
namespace LoPolis.LoPolisMain.Uc
{
    public class ucMestoEventArgs
    {
        public ucMestoEventArgs(string modulID)
        {
            this.modID = modulID;
            this.pravica = modulID;
        }
        public ucMestoEventArgs(string modulID, string pravicaID)
        {
            this.modID = modulID;
            this.pravica = pravicaID;
        }

        private string modID;
        public string ModulID
        {
            get { return modID; }
            set
            {
                // Setters skip the assignment when the value is equal; nothing else is notified
                // either way.
                if (this.modID == value) return;
                this.modID = value;
            }
        }
        private string pravica;
        public string Pravica
        {
            get { return pravica; }
            set
            {
                if (this.pravica == value) return;
                this.pravica = value;
            }
        }
    }
}
