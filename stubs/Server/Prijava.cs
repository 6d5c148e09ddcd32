// Stand-in for the LoPolis server (the real one cannot be had): users, the two-step sign-in of the
// launcher (cm.Prijava) and sessions (UporabID, Z1, Z2), kept in PostgreSQL (Uporab, UporabSeja).
using System;
using System.Collections.Generic;
using System.Data;
using System.Security.Cryptography;
using Logos.Mediator;
using Logos.Mediator.Enums;

namespace LoPolis.Stub.Server
{
    static class Prijava
    {
        /// <summary>How long after the first step the second one is accepted.</summary>
        static readonly TimeSpan Step2Timeout = TimeSpan.FromMinutes(2);

        class Pending
        {
            public int UporabID;
            public DateTime Time;
        }

        static readonly Dictionary<string, Pending> pending = new Dictionary<string, Pending>();
        static readonly RandomNumberGenerator rng = RandomNumberGenerator.Create();

        static long RandomNumber()
        {
            var b = new byte[8];
            long v;
            do
            {
                lock (rng) rng.GetBytes(b);
                v = BitConverter.ToInt64(b, 0) & Int64.MaxValue;
            } while (v == 0);
            return v;
        }

        static DataRow FindUser(string name)
        {
            DataTable t = Pg.GetTable("SELECT * FROM dbo.Uporab WHERE lower(UporabniskoIme) = lower(@Ime)",
                new[] { new Parameter("Ime", name ?? "") }, "Uporab");
            return t.Rows.Count == 1 ? t.Rows[0] : null;
        }

        static DataRow FindUser(int id)
        {
            DataTable t = Pg.GetTable("SELECT * FROM dbo.Uporab WHERE UporabID = @UporabID",
                new[] { new Parameter("UporabID", id) }, "Uporab");
            return t.Rows.Count == 1 ? t.Rows[0] : null;
        }

        static Uporab Refuse(short msgAction, string msg)
        {
            return new Uporab { MsgAction = msgAction, Msg = msg };
        }

        static Uporab FromRow(DataRow u, long z1, long z2)
        {
            return new Uporab
            {
                UporabID = (int)u["UporabID"],
                Z1 = z1,
                Z2 = z2,
                DelavecID = (int)u["DelavecID"],
                Ime = (string)u["Ime"],
                Priimek = (string)u["Priimek"],
                UstanovaID = (int)u["UstanovaID"],
                ModulPravica = (string)u["ModulPravica"],
                Administrator = (bool)u["Administrator"],
                Spol = u["Spol"].ToString(),
                TipPrijaveID = (byte)u["TipPrijaveID"],
                CertifikatSerijskaStevilka = u["CertifikatSerijskaStevilka"] as string,
                PersonID = u["PersonID"] == DBNull.Value ? (long?)null : (long)u["PersonID"],
                MsgAction = -1
            };
        }

        /// <summary>UporabPrijava(user, password, parm): first step when parm is the boxed TipLp
        /// (Int32), second step when it is a string (the launcher's encryption of the first reply's
        /// Parm, or of the certificate). The password is compared as the launcher sends it.</summary>
        public static IUporab SignIn(string user, string password, object parm, string pcDomain, string pcName, string pcUser, string ip)
        {
            DataRow u = FindUser(user);
            if (u == null || (string)u["Geslo"] != password)
            {
                Log.Write("prijava zavrnjena: " + user);
                return Refuse(0, "Napačno uporabniško ime ali geslo.");
            }
            int id = (int)u["UporabID"];
            string key = ((string)u["UporabniskoIme"]).ToLowerInvariant();

            if (parm is string)
                return SecondStep(u, key, (string)parm, pcDomain, pcName, pcUser, ip);

            if (!(parm is int))
                return Refuse(0, "Neznana vrsta prijave.");

            if ((int)parm == (int)TipLp.WinLogos_)
            {
                DataTable live = Pg.GetTable("SELECT PcName, Prijava FROM dbo.UporabSeja WHERE UporabID = @UporabID AND Odjava IS NULL",
                    new[] { new Parameter("UporabID", id) }, "Seja");
                if (live.Rows.Count > 0)
                    return Refuse(1, "Uporabnik " + user + " je že prijavljen" +
                        (live.Rows[0]["PcName"] is string ? " na računalniku " + live.Rows[0]["PcName"] : "") +
                        " (od " + ((DateTime)live.Rows[0]["Prijava"]).ToString("d. M. yyyy H:mm") + "). " +
                        "Ali želite prekiniti to prijavo in se prijaviti znova?");
            }

            long once = RandomNumber();
            lock (pending) pending[key] = new Pending { UporabID = id, Time = DateTime.UtcNow };
            Log.Write("prijava 1. korak: " + user);
            return new Uporab
            {
                MsgAction = -1,
                TipPrijaveID = (byte)u["TipPrijaveID"],
                CertifikatSerijskaStevilka = u["CertifikatSerijskaStevilka"] as string,
                Parm = once
            };
        }

        /// <summary>The stand-in holds no key to decrypt parm: it takes the second step when the first
        /// one succeeded for this user in this process a short time ago and parm is not empty (for a
        /// certificate user: parm is what the launcher sends for his certificate).</summary>
        static IUporab SecondStep(DataRow u, string key, string parm, string pcDomain, string pcName, string pcUser, string ip)
        {
            int id = (int)u["UporabID"];
            Pending p;
            lock (pending)
            {
                if (!pending.TryGetValue(key, out p) || p.UporabID != id || DateTime.UtcNow - p.Time > Step2Timeout || parm.Length == 0)
                    return Refuse(2, "Prijava ni bila dokončana. Prosimo, prijavite se ponovno.");
                pending.Remove(key);
            }

            long z1 = RandomNumber(), z2 = RandomNumber();
            bool token = (byte)u["TipPrijaveID"] != 0;
            // A certificate user sends his certificate encrypted; without a key the stand-in compares
            // the SHA-256 of what arrives with the one stored for the user's certificate.
            if (token && !(u["CertifikatPrijava"] is string && Sha256Hex(parm) == (string)u["CertifikatPrijava"]))
                return Refuse(2, "Napaka pri preverjanju digitalnega potrdila.\n\n\nPodrobnosti:\nDigitalno potrdilo ni potrdilo tega uporabnika.");
            // One live session per user: a new sign-in ends the old one.
            Pg.Execute("UPDATE dbo.UporabSeja SET Odjava = localtimestamp, OdjavilSistem = true WHERE UporabID = @UporabID AND Odjava IS NULL; " +
                       "INSERT INTO dbo.UporabSeja (UporabID, Z1, Z2, PCDomainName, PcName, PCUser, IpLocal, Certifikat) " +
                       "VALUES (@UporabID, @Z1, @Z2, @Dom, @Pc, @PcUser, @Ip, @Cert)",
                new[] { new Parameter("UporabID", id), new Parameter("Z1", z1), new Parameter("Z2", z2),
                        new Parameter("Dom", SqlDbType.NVarChar, pcDomain), new Parameter("Pc", SqlDbType.NVarChar, pcName),
                        new Parameter("PcUser", SqlDbType.NVarChar, pcUser), new Parameter("Ip", SqlDbType.NVarChar, ip),
                        new Parameter("Cert", SqlDbType.NVarChar, token ? parm : null) });
            Log.Write("prijava: " + u["UporabniskoIme"] + " (" + id + "), seja " + z1 + " " + z2);

            Uporab up = FromRow(u, z1, z2);
            if (u["DatumRojstva"] is DateTime)
            {
                DateTime rojen = (DateTime)u["DatumRojstva"], danes = DateTime.Today;
                if (rojen.Month == danes.Month && rojen.Day == danes.Day)
                {
                    up.MsgAction = -2;
                    up.Msg = up.Ime + ", vse najboljše za rojstni dan!";
                }
            }
            return up;
        }

        static string Sha256Hex(string s)
        {
            using (SHA256 sha = SHA256.Create())
                return BitConverter.ToString(sha.ComputeHash(System.Text.Encoding.UTF8.GetBytes(s))).Replace("-", "").ToLowerInvariant();
        }

        public static bool IsLive(int id, long z1, long z2)
        {
            return Pg.Scalar("SELECT 1 FROM dbo.UporabSeja WHERE UporabID = @UporabID AND Z1 = @Z1 AND Z2 = @Z2 AND Odjava IS NULL",
                new[] { new Parameter("UporabID", id), new Parameter("Z1", z1), new Parameter("Z2", z2) }) != null;
        }

        /// <summary>Every database call runs only in a live session.</summary>
        public static void Check(int id, long z1, long z2)
        {
            if (!IsLive(id, z1, z2))
                throw new UnauthorizedAccessException("Seja ni veljavna ali je potekla. Prosimo, prijavite se ponovno.");
        }

        /// <summary>UporabPrijava(UporabID, Z1, Z2): the user of a live session (module programs).</summary>
        public static IUporab Session(int id, long z1, long z2)
        {
            DataRow u = IsLive(id, z1, z2) ? FindUser(id) : null;
            if (u == null)
                return Refuse(0, "Seja ni veljavna ali je potekla. Prosimo, prijavite se v LoPolis.");
            return FromRow(u, z1, z2);
        }

        public static void SignOut(int id, long z1, long z2, bool bySystem)
        {
            int n = Pg.Execute("UPDATE dbo.UporabSeja SET Odjava = localtimestamp, OdjavilSistem = @Sistem " +
                               "WHERE UporabID = @UporabID AND Z1 = @Z1 AND Z2 = @Z2 AND Odjava IS NULL",
                new[] { new Parameter("Sistem", bySystem), new Parameter("UporabID", id), new Parameter("Z1", z1), new Parameter("Z2", z2) });
            Log.Write("odjava: " + id + (n == 0 ? " (seja ni bila živa)" : ""));
        }

        /// <summary>UporabGeslo: the launcher (ucGeslo) sends the new password first, then the old one,
        /// both as it encrypts them; true when the old one matched and the new one is stored.</summary>
        public static bool ChangePassword(int id, long z1, long z2, object newPassword, object oldPassword)
        {
            if (!IsLive(id, z1, z2) || newPassword == null || oldPassword == null || newPassword.ToString().Length == 0)
                return false;
            return Pg.Execute("UPDATE dbo.Uporab SET Geslo = @Novo, GesloSpremeniti = false, GesloSpremenjeno = localtimestamp " +
                              "WHERE UporabID = @UporabID AND Geslo = @Staro",
                new[] { new Parameter("Novo", SqlDbType.NVarChar, newPassword.ToString()), new Parameter("UporabID", id),
                        new Parameter("Staro", SqlDbType.NVarChar, oldPassword.ToString()) }) == 1;
        }
    }
}
