/*
 * Starts the Windows Forms app unless a "/u=GUID" argument is present; in that case it starts
 * msiexec to remove that product code and exits without showing the main form.
 */
using System;
using System.Windows.Forms;
using System.Diagnostics;

namespace MyVocabulary {
    static class Program {
        [STAThread]
        static void Main() {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            if (!Uninstall())
                Application.Run(new Main());
        }

		public static bool Uninstall() {
			//Special run with /u="{GUID}" .. uninstalls and exits ...
			try {
				string[] commandLineArgs = Environment.GetCommandLineArgs();
				foreach (string parameter in commandLineArgs) {
					// For example, "/u={GUID}" splits into "/u" and "{GUID}"; arguments without
					// "=" give one part and are skipped.
					string[] sParam = parameter.Split("=".ToCharArray());
					if (sParam.Length > 1 && sParam[0] == "/u") {
						Guid productCode;
						if (Guid.TryParse(sParam[1], out productCode)) {
							// The "B" format wraps the GUID in braces.
							string guid = productCode.ToString("B");
							string MSIExecPath = Environment.GetFolderPath(Environment.SpecialFolder.System);
							ProcessStartInfo si = new ProcessStartInfo(string.Format(@"{0}\msiexec.exe", MSIExecPath), string.Format("/x {0}", guid));
							Process.Start(si);
						}
						// Returns true even when the GUID fails to parse, so Main still skips the
						// main form.
						Application.Exit();
						return true;
					}
				}
			}
			catch {
			}
			return false;
		}
    }
}
