/*
 * Holds its own copy of the values of another IUporab. The constructor reads each of the sixteen
 * properties from the given object once and stores it in a private field. From then on every
 * property reads and writes only its own field, and the object keeps no reference to the source.
 * Every setter compares the incoming value with the stored one and returns before assigning when
 * they match; nothing else runs on a change.
 */
using Logos.Mediator;

namespace LoPolis.LoPolisMain.Struct
{
    public class Uporabnik : IUporab
    {
        /// <summary>
        /// uporab must not be null, or the first property read throws NullReferenceException. Each
        /// getter on uporab is called exactly once, in the order listed. Parm keeps the reference
        /// the getter returned, not a copy of the object it points to.
        /// </summary>
        public Uporabnik(IUporab uporab)
        {
            administrator = uporab.Administrator;
            delavecID = uporab.DelavecID;
            ime = uporab.Ime;
            modulPravica = uporab.ModulPravica;
            msg = uporab.Msg;
            msgAction = uporab.MsgAction;
            parm = uporab.Parm;
            priimek = uporab.Priimek;
            spol = uporab.Spol;
            uporabID = uporab.UporabID;
            ustanovaID = uporab.UstanovaID;
            z1 = uporab.Z1;
            z2 = uporab.Z2;
            tipPrijaveID = uporab.TipPrijaveID;
            certifikatSerijskaStevilka = uporab.CertifikatSerijskaStevilka;
            personID = uporab.PersonID;
        }

        private int uporabID;
        public int UporabID
        {
            get { return uporabID; }
            set
            {
                // Returns before assigning when the value is unchanged; every setter below repeats
                // this guard.
                if (uporabID == value)
                    return;
                uporabID = value;
            }
        }

        private long z1;
        public long Z1
        {
            get { return z1; }
            set
            {
                if (z1 == value)
                    return;
                z1 = value;
            }
        }

        private long z2;
        public long Z2
        {
            get { return z2; }
            set
            {
                if (z2 == value)
                    return;
                z2 = value;
            }
        }

        private int delavecID;
        public int DelavecID
        {
            get { return delavecID; }
            set
            {
                if (delavecID == value)
                    return;
                delavecID = value;
            }
        }

        private string priimek;

        public string Priimek
        {
            get { return priimek; }
            set
            {
                // For strings, == compares contents, so setting an equal string held in a
                // different instance keeps the instance already stored.
                if (priimek == value)
                    return;
                priimek = value;
            }
        }

        private string ime;
        public string Ime
        {
            get { return ime; }
            set
            {
                if (ime == value)
                    return;
                ime = value;
            }
        }

        private int ustanovaID;
        public int UstanovaID
        {
            get { return ustanovaID; }
            set
            {
                if (ustanovaID == value)
                    return;
                ustanovaID = value;
            }
        }

        private string modulPravica;
        public string ModulPravica
        {
            get { return modulPravica; }
            set
            {
                if (modulPravica == value)
                    return;
                modulPravica = value;
            }
        }

        private bool administrator;

        public bool Administrator
        {
            get { return administrator; }
            set
            {
                if (administrator == value)
                    return;
                administrator = value;
            }
        }

        private string spol;
        public string Spol
        {
            get { return spol; }
            set
            {
                if (spol == value)
                    return;
                spol = value;
            }
        }

        /// <summary>
        /// Because the field is typed object, == here compares references. Two separately boxed
        /// values that are equal, such as two boxed 5s, count as different and are assigned.
        /// </summary>
        private object parm;
        public object Parm
        {
            get { return parm; }
            set
            {
                if (parm == value)
                    return;
                parm = value;
            }
        }

        private string msg;
        public string Msg
        {
            get { return msg; }
            set
            {
                if (msg == value)
                    return;
                msg = value;
            }
        }

        private short msgAction;
        public short MsgAction
        {
            get { return msgAction; }
            set
            {
                if (msgAction == value)
                    return;
                msgAction = value;
            }
        }

        /// <summary>
        /// A byte, so the stored value always lies between 0 and 255.
        /// </summary>
        private byte tipPrijaveID;
        public byte TipPrijaveID
        {
            get
            {
                return tipPrijaveID;
            }
            set
            {
                if (tipPrijaveID == value)
                    return;
                tipPrijaveID = value;
            }
        }

        private string certifikatSerijskaStevilka;
        public string CertifikatSerijskaStevilka
        {
            get
            {
                return certifikatSerijskaStevilka;
            }
            set
            {
                if (certifikatSerijskaStevilka == value)
                    return;
                certifikatSerijskaStevilka = value;
            }
        }

        private long? personID;
        public long? PersonID
        {
            get
            {
                return personID;
            }
            set
            {
                // Lifted nullable equality: setting null while null returns early, but setting 0
                // while null assigns, since null is unequal to any number.
                if (personID == value)
                    return;
                personID = value;
            }
        }
    }
}
