/*
 * Supplies the application folder and the config file paths built from it through one shared
 * Instance, whose constructor takes the AppDomain base directory.
 */
using System;
using Dratezo.Entity;
using System.Windows.Controls;

namespace CFP.Utils
{
    public class Setting
    {
        private string _applicationPath;
        public string ApplicationPath
        {
            get { return _applicationPath; }
            set { _applicationPath = value; }
        }

        public string EvaluateFile
        {
            get
            {
                // Each path is rebuilt on every read by plain concatenation, so a new
                // ApplicationPath takes effect at once and must end with a separator: C:\app would
                // give C:\appconfig\Evaluate.xml.
                return _applicationPath + @"config\Evaluate.xml";
            }
        }
        public string AssetallocationFile
        {
            get
            {
                return _applicationPath + @"config\assetallocation.xml";
            }
        }

        public string QuestionFile
        {
            get
            {
                return _applicationPath + @"config\Questions.xaml";
            }
        }

        public string AdvQuestionFile
        {
            get
            {
                return _applicationPath + @"config\QuestionsAdv.xaml";
            }
        }

        public string ComboxBoxItemsFile
        {
            get
            {
                return _applicationPath + @"config\ComboBoxItems.xml";
            }
        }
        public string CommentsTemplateFile
        {
            get
            {
                return _applicationPath + @"config\Comments.xml";
            }
        }

        public string HelpFile
        {
            get
            {
                return _applicationPath + @"config\Help.pdf";
            }
        }
        /// <summary>
        /// Instance is created when the type initializes, so it exists before any path is read; the
        /// field is assignable, so code can replace it.
        /// </summary>
        public static Setting Instance = new Setting();

        public Setting()
        {
            _applicationPath = System.AppDomain.CurrentDomain.BaseDirectory;
        }
    }
}
