/*
 * Opens the compiled help file at a topic chosen by one of the topic ID constants.
 */
using System.Windows.Forms;

namespace Nortadex.Drivers.FusionGC.Utilities
{
    public class HelpLauncher : IHelpLauncher
    {
        public const string ConfigurationPageTopicId = "1";
        public const string ModuleConfigurationPageTopicId = "2";
        public const string StatusPageTopicId = "3";
        public const string GeneralParameterMethodPageTopicId = "4";        
        public const string ModuleMethodPageTopicId = "5";        
        private const string HelpFileName = "Nortadex.Drivers.FusionGC-en.chm";
        
        public void ShowHelp(System.Windows.Forms.Control parent, string topicId)
        {
            // The help window opens over the given parent control and navigates by topic ID rather
            // than by keyword.
            Help.ShowHelp(parent, HelpFileName, HelpNavigator.TopicId, topicId);
        }
    }
}
