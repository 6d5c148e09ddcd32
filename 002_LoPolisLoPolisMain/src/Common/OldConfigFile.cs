/*
 * Turns an encrypted .cfg file into a hidden .config file beside it, decrypting only when the
 * .config is absent; file errors are swallowed, so callers get no failure signal.
 */
using System.IO;

using LoPolis.LoPolisMain.Utils;

namespace LoPolis.LoPolisMain.Common
{
	class OldConfigFile
	{
		public static void Dekodiraj(string FilePath)
		{
			// Without the .cfg source nothing happens, not even hiding an existing .config.
			if (!File.Exists(FilePath + ".cfg")) return;
			if (!File.Exists(FilePath + ".config"))
			{
				try
				{
					Crypto.Decrypt(FilePath + ".cfg", FilePath + ".config","CONFIG_DECRYPTION_KEY");
					System.Windows.Forms.Application.DoEvents();
				}
				catch
				{
				}
			}
			SkrijCfgDatoteko(FilePath + ".config");
		}

		private static void SkrijCfgDatoteko(string FilePath)
		{
			try
			{
				File.SetAttributes(FilePath,FileAttributes.Hidden);
				System.Windows.Forms.Application.DoEvents();
			}
			catch
			{
			}
		}

		public static void BrisiNekodirane()
		{
		}
	}
}
