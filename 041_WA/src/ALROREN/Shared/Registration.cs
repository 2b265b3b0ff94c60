using System;
using System.Globalization;
using Microsoft.Win32;

namespace ALROREN.Shared
{
	/// <summary>
	/// The 30-day evaluation and the registration. The day the evaluation started is kept in the
	/// registry (HKCU\Software\...\Worship Assistant 5, value EvalCodeKey); once 30 days have
	/// passed, or the clock is set back before that day, the evaluation has expired. A registration
	/// needs a name and a code that this build can check; it has no way to check a code, so every
	/// code is refused and the program stays in evaluation.
	/// </summary>
	internal static class Registration
	{
		public const int EvaluationPeriod = 30;

		public static string RegNameKey = "Name5";
		public static string RegCodeKey = "Code5";
		public static string EvalCodeKey = "EvalCode5";

		public static string Name { get; private set; } = "Evaluation copy";
		public static bool Registered { get; private set; }
		public static bool BetaVersion { get { return false; } }
		public static DateTime BetaExpirationDate { get { return DateTime.MaxValue; } }

		/// <summary>Reads the registration and the evaluation start, storing today as the start on the first run.</summary>
		public static void InitRegistration()
		{
			using (RegistryKey key = Registry.CurrentUser.CreateSubKey(Global.RegSubKey))
			{
				if (key == null)
					return;
				string name = key.GetValue(RegNameKey) as string;
				string code = key.GetValue(RegCodeKey) as string;
				Registered = CheckCode(name, code);
				Name = Registered ? name : "Evaluation copy";
				if (key.GetValue(EvalCodeKey) == null)
					key.SetValue(EvalCodeKey, DateTime.Today.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture));
			}
		}

		/// <summary>The day the evaluation started; today when none is stored, the whole period ago (the evaluation is over) when the stored one cannot be read as a date.</summary>
		public static DateTime EvaluationStart
		{
			get
			{
				using (RegistryKey key = Registry.CurrentUser.OpenSubKey(Global.RegSubKey))
				{
					object value = key?.GetValue(EvalCodeKey);
					DateTime start;
					if (value == null)
						return DateTime.Today;
					if (DateTime.TryParseExact(value as string, "yyyy-MM-dd", CultureInfo.InvariantCulture, DateTimeStyles.None, out start))
						return start;
					return DateTime.Today.AddDays(-EvaluationPeriod);
				}
			}
		}

		/// <summary>Whole days since the evaluation started (0 on the first day); a start in the future counts as the whole period.</summary>
		public static int EvaluationDays
		{
			get
			{
				int days = (DateTime.Today - EvaluationStart.Date).Days;
				return days < 0 ? EvaluationPeriod : days;
			}
		}

		public static bool EvaluationExpired
		{
			get { return !Registered && EvaluationDays >= EvaluationPeriod; }
		}

		/// <summary>Stores the name and code when the code checks; returns whether it did.</summary>
		public static bool Register(string name, string code)
		{
			if (!CheckCode(name, code))
				return false;
			using (RegistryKey key = Registry.CurrentUser.CreateSubKey(Global.RegSubKey))
			{
				key.SetValue(RegNameKey, name);
				key.SetValue(RegCodeKey, code);
			}
			InitRegistration();
			return true;
		}

		/// <summary>No registration code can be checked by this build, so none is accepted.</summary>
		private static bool CheckCode(string name, string code)
		{
			return false;
		}
	}
}
