// Stand-in for System.Windows.Interactivity (Blend SDK). The program has only a using line for it
// (Parts/Config.xaml.cs) and uses nothing from it, so this only makes the namespace exist.
namespace System.Windows.Interactivity
{
    public static class InteractivityNamespace { }
}
