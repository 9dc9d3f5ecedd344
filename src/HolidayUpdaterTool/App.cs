using System.Windows;

namespace HolidayUpdaterTool
{
    public partial class App : Application
    {
    }
}
