/*
 * Picks a certificate from the current user's personal store, either through a Windows selection
 * dialog or by serial number, and signs bytes as a CMS/PKCS#7 message with the content embedded.
 * It can also check such messages. SignAndVerifyMessageByOneUser chains the steps: it encodes the
 * text, signs it with SignMessage and passes the encoded result straight to VerifyMessage, so it
 * reports whether the chosen certificate yields a signature that validates.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography.Pkcs;

namespace LoPolis.LoPolisMain.Common
{
    class CertificateManager
    {
        public static X509Certificate2 GetCertificateFromStore()
        {
            X509Store store = new X509Store(StoreName.My, StoreLocation.CurrentUser);
            store.Open(OpenFlags.ReadOnly);
            X509Certificate2Collection CertStore;
            // The dialog lets the user pick at most one certificate and returns an empty
            // collection on cancel, which the Count check below turns into null.
            CertStore = X509Certificate2UI.SelectFromCollection(store.Certificates, "Izberite digitalno potrdilo", "Izberite digitalno potrdilo za avtentikacijo.", X509SelectionFlag.SingleSelection);
            store.Close();

            if (CertStore.Count == 0)
                return null;
            return CertStore[0];
        }

        public static X509Certificate2 GetCertificateFromStore(String serialNumber)
        {
            X509Store store = new X509Store(StoreName.My, StoreLocation.CurrentUser);
            store.Open(OpenFlags.ReadOnly);
            X509Certificate2Collection CertStore;
            // Passing true returns only certificates that pass chain validation, so an expired
            // certificate with a matching serial still gives null.
            CertStore = store.Certificates.Find(X509FindType.FindBySerialNumber, serialNumber, true);
            store.Close();

            if (CertStore.Count == 0)
                return null;
            return CertStore[0];
        }

        public static Boolean SignAndVerifyMessageByOneUser(String message, X509Certificate2 signerCertificate)
        {
            Encoding unicode = Encoding.Unicode;
            // Encoding.Unicode is UTF-16 little-endian, two bytes per character, so "ab" becomes 4
            // bytes.
            byte[] org_msg = unicode.GetBytes(message);

            if (signerCertificate != null)
            {
                byte[] signedMessage = SignMessage(org_msg, signerCertificate);
                return VerifyMessage(signedMessage);
            }
            else
                return false;
        }

        public static byte[] SignMessage(byte[] message, X509Certificate2 signerCertificate)
        {

            // SignedCms built this way is not detached, so the encoded output carries the content
            // and VerifyMessage needs no separate copy of it.
            ContentInfo contentInfo = new ContentInfo(message);
            SignedCms signedCms = new SignedCms(contentInfo);
            CmsSigner cmsSigner = new CmsSigner(signerCertificate);
            // Passing false lets Windows prompt the user, for example for a PIN, while accessing
            // the private key.
            signedCms.ComputeSignature(cmsSigner, false);
            return signedCms.Encode();
        }

        public static Boolean VerifyMessage(byte[] encodedSignedCms)
        {
            var signedCms = new SignedCms();
            signedCms.Decode(encodedSignedCms);

            try
            {
                // With true only the signature itself is checked, not the signer's certificate
                // chain; any failure is reported as false.
                signedCms.CheckSignature(true);
            }
            catch
            {
                return false;
            }

            return true;
        }
    }
}
