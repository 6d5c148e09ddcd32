// Nadomestek za glavno okno modula: pokaze prijavljenega uporabnika in rezultat ene poizvedbe prek r.DB.
using System;
using System.Data;
using System.IO;
using System.Windows.Forms;

using Logos.Mediator;
using Lorvinix.Remoting;

namespace LoPolis.Modul
{
    public class frmModul : Form
    {
        Remote r = null;
        IUporab u = null;

        //ID modula je ime exe datoteke brez koncnice (streznik ta program streze pod imeni modulov)
        string ModulID = Path.GetFileNameWithoutExtension(Application.ExecutablePath);

        public frmModul(Remote r, IUporab u)
        {
            this.r = r;
            this.u = u;

            r.LogModulLoad(u.UporabID, u.Z1, u.Z2, ModulID);

            object naziv = r.DB.Scalar(u.UporabID, u.Z1, u.Z2,
                "SELECT Naziv FROM dbo.Ustanova WHERE UstanovaID = @UstanovaID;",
                new Parameter("@UstanovaID", SqlDbType.Int, u.UstanovaID));

            Console.WriteLine("PRIJAVLJEN " + u.UporabID + " " + u.Ime + " " + u.Priimek + " | " + naziv);

            Text = "LoPolis - " + ModulID;
            Width = 420;
            Height = 160;
            StartPosition = FormStartPosition.CenterScreen;
            Controls.Add(new Label
            {
                Dock = DockStyle.Fill,
                Padding = new Padding(12),
                Text = "Prijavljen: " + u.Ime + " " + u.Priimek + " (UporabID " + u.UporabID + ")\n\n"
                     + "Ustanova " + u.UstanovaID + ": " + naziv
            });

            //samodejni zagon (testi): okno se zapre po N sekundah
            string zapriPo = Environment.GetEnvironmentVariable("LOPOLIS_MODUL_ZAPRI_PO");
            if (zapriPo != null)
            {
                Timer t = new Timer { Interval = Math.Max(1, Int32.Parse(zapriPo)) * 1000 };
                t.Tick += delegate { t.Stop(); Close(); };
                t.Start();
            }
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            //sejo ima zaganjalnik, zato se modul ne odjavi; zabelezimo samo zaprtje
            r.LogModulClosed(u.UporabID, u.Z1, u.Z2, ModulID);
            base.OnFormClosed(e);
        }
    }
}
