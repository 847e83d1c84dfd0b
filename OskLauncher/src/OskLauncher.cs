using System;
using System.Diagnostics;

/* An ugly and kludgy wrapper around the on-screen keyboard application. */

class OskLauncher {    
    /// <summary>
    /// Single-threaded apartment attribute; the program has no other setup.
    /// </summary>
    [STAThread]    
    static void Main() {
        // Starts the keyboard and returns immediately; no waiting.
        Process.Start("osk.exe");
    }              
}
