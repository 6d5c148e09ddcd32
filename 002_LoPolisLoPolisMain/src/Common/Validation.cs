/*
 * Static checks for user input fields. Username and password checks return accumulated error
 * lines, empty when the value passes, while the email, IP, tax number and EMSO checks return bool.
 * The tax number and EMSO checks accept blank input and otherwise verify a modulo 11 check digit.
 */
using System;
using System.Text.RegularExpressions;
using System.Text;
using LoPolis.LoPolisMain.Strings;
namespace LoPolis.LoPolisMain.Common
{
	/// <summary>
	/// Summary description for Validation.
	/// </summary>
	public class Validation
	{
		public static bool ValidateEmail(string s) 
		{ 
			StringBuilder L_FormatStr= new StringBuilder();
			L_FormatStr.Append("^([a-zA-Z0-9_\\-\\.]+)@((\\[[0-9]{1,3}");
			L_FormatStr.Append("\\.[0-9]{1,3}\\.[0-9]{1,3}\\.)|(([a-zA-Z0-9\\-]+\\");
			L_FormatStr.Append(".)+))([a-zA-Z]{2,4}|[0-9]{1,3})(\\]?)$");
			// Accepts a local part of letters, digits, underscore, hyphen or dot, then dotted
			// domain labels or a bracketed numeric prefix, ending in 2 to 4 letters or 1 to 3
			// digits.
			Regex re = new Regex(L_FormatStr.ToString());

			return re.IsMatch(s);
		} 

		public static string ValidateUserName(string s)
		{
			// Each failed rule appends its own line, so one value can report several errors at
			// once.
			string ValidateMessage="";
			if (s.Length<6) 
				ValidateMessage += "- " + Errors.NewUsernameLessThan6characters + ".\r\n";
			Regex r = new Regex("[\\s'\",:;]",RegexOptions.IgnoreCase|RegexOptions.Multiline);
			if (r.IsMatch(s)) 
				ValidateMessage += "- " + Errors.NewUsernameContainsIllegalCharacters + ".\r\n";
			return ValidateMessage;
		}
		public static string ValidatePassword(string s)
		{
			string ValidateMessage="";
			if (s.Length<6) 
				ValidateMessage += "- " + Errors.NewPasswordLessThan6characters + ".\r\n";
			// Besides ASCII letters, the Slovene and Croatian letters listed here also count as
			// letters.
			Regex r = new Regex("[a-zA-Z]|š|Š|č|Č|ž|Ž|ć|Ć|đ|Đ");
			if (!r.IsMatch(s)) 
				ValidateMessage += "- " + Errors.NewPasswordDoesNotContainAnyLetters + ".\r\n";

			Regex r1 = new Regex("[0-9]",RegexOptions.IgnoreCase|RegexOptions.Multiline);
			if (!r1.IsMatch(s)) 
				ValidateMessage += "- " + Errors.NewPasswordDoesNotContainAnyNumbers + ".\r\n";

			Regex r2 = new Regex("[\\s'\",:;]",RegexOptions.IgnoreCase|RegexOptions.Multiline);
			if (r2.IsMatch(s)) 
				ValidateMessage += "- " + Errors.NewPasswordContainsIllegalCharacters + ".\r\n";
			return ValidateMessage;
		}
		public static bool ValidateIPpart(string s)
		{
			Regex re = new Regex("\\.");
			int points = re.Matches(s).Count;
			// Requires one to three dots; with the dots removed, the rest must parse as an int, so
			// "192.168." passes.
			if (points==0 || points>3)
				return false;
			s = s.Replace(".","");
			s = s.Trim();
			int res=0;
			return int.TryParse(s, out  res) ;
		}

		public static bool ValidateIP(string s) 
		{ 

			StringBuilder L_FormatStr= new StringBuilder();
			L_FormatStr.Append("^([1-9]|[1-9][0-9]|1[0-9][0-9]|2[0-4][0-9]|25[0-5])(\\.([0-9]|[1-9][0-9]|1[0-9][0-9]|2[0-4][0-9]|25[0-5])){3}$");
			Regex re = new Regex(L_FormatStr.ToString());
			bool isValid=false;
			if (s=="")
				isValid=false;
			else
				isValid=re.IsMatch(s,0); // preveri...

			return isValid; 
		} 

		public static bool ValidateSlovenianTaxNumber(string s)
		{
			bool b;
			// The "SI" prefix is stripped only when the whole value has exactly 10 characters.
			string label=s;
            //coutry code "SI" is present
			if (label.Length==10 && label.Substring(0,2).ToUpper()=="SI") 
				label=label.Substring(2);
			if(label.Trim()=="") 
				return true;
            if (label.Length != 8 || !Int32.TryParse(label, out int n))
				b = false;
			else
			{
				string t=label;
				// digit1 * 8 + digit2 * 7 + digit3 * 6 + digit4 * 5 + digit5 * 4 + digit6 * 3 + digit7 * 2
				int sum = Convert.ToInt16(t[0].ToString()) * 8 + Convert.ToInt16(t[1].ToString()) * 7 + Convert.ToInt16(t[2].ToString()) * 6 + Convert.ToInt16(t[3].ToString()) * 5 + Convert.ToInt16(t[4].ToString()) * 4 + Convert.ToInt16(t[5].ToString()) * 3 + Convert.ToInt16(t[6].ToString()) * 2;
				// 11 - (sum modulo 11)
				int m = sum % 11;
				// Example "12345679": sum 8+14+18+20+20+18+14 = 112, 112 % 11 = 2, d = 9, which
				// matches the last digit.
				int d = 11 - m;
				// Vsoto, ki smo jo izračunali v prejšnjem koraku,
				// razmerje s preostankom glede na deljenje z 11 od 11.
				// Če je razlika 10 ali 11, se pri sestavi kontrolne
				// števke upošteva 0; sicer je kontrolna števka enaka razliki.
				char c;
				// d lies in 1 to 11; a remainder of 0 or 1 gives 11 or 10, and both map to check
				// digit '0'.
				if(d==10 || d==11) c='0'; else c=Convert.ToChar(d.ToString());
				// check digit
				b = c==t[7]; 
			}
			return b;
		}

		public static bool ValidateEMSO(string s)
		{// http://sl.wikipedia.org/wiki/Enotna_mati%C4%8Dna_%C5%A1tevilka_ob%C4%8Dana
			bool b=true;
			if(s.Trim()=="") 
				return true;
			else if (s.Trim().Length!=13) 
				return false;
			else
			{
				try
				{
					// The parse only rejects non-numeric input; on failure b becomes false and the
					// checksum is skipped.
					long n=Int64.Parse(s);
				}
				catch
				{
					b=false;
				}
				if (b)
				{
					string t=s.Trim();
					// kontrolna števka - control digit
// digit1 * 7 + digit2 * 6 + digit3 * 5 + digit4 * 4 + digit5 * 3 + digit6 * 2 + digit7 * 7 + digit8 * 6 + digit9 * 5 + digit10 * 4 + digit11 * 3 + digit12 * 2
					int sum = Convert.ToInt16(t[0].ToString()) * 7 + Convert.ToInt16(t[1].ToString()) * 6 + Convert.ToInt16(t[2].ToString()) * 5 + Convert.ToInt16(t[3].ToString()) * 4 + Convert.ToInt16(t[4].ToString()) * 3 + Convert.ToInt16(t[5].ToString()) * 2 + Convert.ToInt16(t[6].ToString()) * 7 + Convert.ToInt16(t[7].ToString()) * 6 + Convert.ToInt16(t[8].ToString()) * 5 + Convert.ToInt16(t[9].ToString()) * 4 + Convert.ToInt16(t[10].ToString()) * 3 + Convert.ToInt16(t[11].ToString()) * 2;
					// 11 - (sum modulo 11)
					int m = sum % 11;
					// Example "0101990500003": weights 7 to 2 applied twice give 6+4+27+18+30 =
					// 85, 85 % 11 = 8, d = 3, matching the thirteenth digit.
					int d = 11 - m;
					char c;
					if(d==10 || d==11) c='0'; else c=Convert.ToChar(d.ToString());
					// check digit
					b = c==t[12]; 
				}
				return b;
			}
		}
	}
}
