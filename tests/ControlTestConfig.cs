using System;
using System.IO;
using System.Windows.Forms;
using SymbolFactoryDotNet;

namespace SymbolFactory.Tests
{
	/// <summary>
	/// The config file the controls read beside the component. StandardControl reads it once a
	/// process, so every test that makes a control writes the same file first.
	/// </summary>
	internal static class ControlTestConfig
	{
		public static readonly string FileName = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SymbolFactoryDotNet.Config");

		public static void Write()
		{
			SymbolConfig config = new SymbolConfig();
			config.SetItem("AllowPropertyPageRuntime", "1");
			config.SetItem("Line1", "Test Vendor Line");
			config.SetItem("DefaultPadding", "4");
			config.SetItem("AnimationModeCaptionText", "Test caption");
			config.SetItem("HideBandCount", "1");
			SymbolConfig.WriteConfig(FileName, config);
		}

		/// <summary>
		/// Runs action on the first modal form that opens, while the caller blocks in ShowDialog.
		/// Stop the returned timer when no form is to open.
		/// </summary>
		public static Timer OnDialog<T>(Action<T> action) where T : Control
		{
			Timer timer = new Timer();
			timer.Interval = 100;
			timer.Tick += delegate
			{
				foreach (Form form in Application.OpenForms)
				{
					T found = form as T ?? Find<T>(form);
					if (found != null && form.Modal)
					{
						timer.Stop();
						action(found);
						return;
					}
				}
			};
			timer.Start();
			return timer;
		}

		/// <summary>
		/// CutawayControl and About read the config beside the running program, which for the tests
		/// is the test host's folder: the file stands there while action runs.
		/// </summary>
		public static void AtStartupPath(Action action)
		{
			string startupConfig = Path.Combine(Application.StartupPath, "SymbolFactoryDotNet.Config");
			File.Copy(FileName, startupConfig, true);
			try
			{
				action();
			}
			finally
			{
				File.Delete(startupConfig);
			}
		}

		public static T Find<T>(Control parent) where T : Control
		{
			foreach (Control child in parent.Controls)
			{
				T found = child as T ?? Find<T>(child);
				if (found != null)
					return found;
			}
			return null;
		}
	}
}
