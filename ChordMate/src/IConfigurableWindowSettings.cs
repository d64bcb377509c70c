/*
 * Window position, size and state a host can read and write, plus a first-run flag.
 */
using ChordMate.Properties;
using System.Windows;

namespace ChordMate
{
    public interface IConfigurableWindowSettings
    {
        bool IsFirstRun { get; }
        Point WindowLocation { get; set; }
        Size WindowSize { get; set; }
        WindowState WindowState { get; set; }
    }
}
