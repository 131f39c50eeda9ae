/*
 * Main, marked single-threaded apartment, creates an App and runs it.
 */
namespace MoonPhase3000;
static class Program{[STAThread]static void Main()=>new App().Run();}
