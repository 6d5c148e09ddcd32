// Stand-in for the LoPolis server (the real one cannot be had): the user that a sign-in returns.
// The contract (IUporab) deliberately has no concrete class, so the client never needs this type:
// it is a MarshalByRefObject and the client reads its properties through a proxy.
using System;
using Logos.Mediator;

namespace LoPolis.Stub.Server
{
    public class Uporab : MarshalByRefObject, IUporab
    {
        public int UporabID { get; set; }
        public long Z1 { get; set; } = Int64.MinValue;
        public long Z2 { get; set; } = Int64.MinValue;
        public int DelavecID { get; set; }
        public string Priimek { get; set; }
        public string Ime { get; set; }
        public int UstanovaID { get; set; }
        public string ModulPravica { get; set; }
        public bool Administrator { get; set; }
        public string Spol { get; set; }
        public object Parm { get; set; }
        public string Msg { get; set; }
        public short MsgAction { get; set; }
        public byte TipPrijaveID { get; set; }
        public string CertifikatSerijskaStevilka { get; set; }
        public long? PersonID { get; set; }

        /// <summary>Programs may keep the proxy for as long as they run.</summary>
        public override object InitializeLifetimeService()
        {
            return null;
        }
    }
}
