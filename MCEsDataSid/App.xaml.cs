using System.Windows;

namespace MCEsDataSid
{
    public partial class App : Application
    {
    }
}
