/*
 * Runs a client's risk questionnaire screen. It loads a simple and an advanced question document
 * from XAML files into two viewers, and reads answers from named controls: a text box "T1" and
 * radio buttons "R{question}{option}". It turns those answers into an XML string and into a
 * risk-attitude score, which is the T1 value plus the Tag values of the checked options. It
 * compares the recommended asset split from RiskEvaluation with the client's own split in two pie
 * charts. Load, RefreshResult and Save hand background work (t1) and a UI follow-up (t2) to
 * ThreadOP.Run, and t2 reads what t1 produced. _currentFlowDocument picks the questionnaire that
 * all answer-reading methods use, and the _oldObjectString/_oldAssetString snapshots decide
 * IsModified.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Markup;
using Dratezo.Business;
using Dratezo.Entity;
using System.Windows.Controls;
using CFP.Utils;
using System.Xml;
using System.IO;
using CFP.Toolbars;
using CFP.Commands;
using CFP.Infrastructure;
using Dratezo.FOF.Log;

namespace CFP.Modules.Clients
{
    /// <summary>
    /// Questionnaire.xaml 的交互逻辑
    /// </summary>
    public partial class Questionnaire : ClientView
    {
        /// <summary>
        /// Identifies this view to the host framework as the questionnaire view.
        /// </summary>
        public override ViewNames ViewName
        {
            get { return ViewNames.Questionnaire; }
        }

        /// <summary>
        /// 检测是否需要保存提示用户保存
        /// </summary>
        public override bool IsModified
        {
            get
            {
                // Serializes the current answers and allocation again and compares them with the
                // snapshots. GetAssetString always has three colons, so it is never empty. While
                // _oldAssetString is still the "" set by Load, before a saved result is found or a
                // save succeeds, this returns true.
                if (_oldObjectString != SaveToXml() || _oldAssetString != GetAssetString())
                {
                    return true;
                }

                return false;
            }
        }

        /// <summary>
        /// Holds the scores, loss rate and the default and customer allocations as fractions, for
        /// example 0.35 for 35%. Save writes it and RiskEvaluation persists it.
        /// </summary>
        private RiskResult _riskResult;
        /// <summary>
        /// Holds the saved answer XML in Result, along with version and client id, and is persisted
        /// together with _riskResult.
        /// </summary>
        private QuestionResult _questionResult;
        /// <summary>
        /// Points at either FlowDocRdr (simple) or AdvFlowDocRdr (advanced). CheckValid, SaveToXml
        /// and CalcRiskAttitude read only this viewer, and LoadFromXml switches it according to the
        /// saved flag.
        /// </summary>
        private FlowDocumentScrollViewer _currentFlowDocument;
        /// <summary>
        /// Snapshot of GetAssetString taken at load or after a successful save. IsModified compares
        /// against it.
        /// </summary>
        private string _oldAssetString = "";
        //当前使用的问卷版本
        private byte _version = 1;

        #region 构造

        /// <summary>
        /// InitializeComponent must run first, because BindCommand and the loads below touch the
        /// named viewers it creates.
        /// </summary>
        public Questionnaire()
        {          
            InitializeComponent();

            BindCommand();

            // Starts on the simple questionnaire. Both documents are loaded up front, so switching
            // questionnaires never reads a file again.
            _currentFlowDocument = FlowDocRdr;
            LoadQuestions(FlowDocRdr, CFP.Utils.Setting.Instance.QuestionFile);                       
            LoadQuestions(AdvFlowDocRdr, CFP.Utils.Setting.Instance.AdvQuestionFile);
        }

        /// <summary>
        /// Wires mouse-wheel scrolling and the four toolbar commands (save, advanced or simple
        /// toggle, view result, re-evaluate) to this view's handlers.
        /// </summary>
        protected override void BindCommand()
        {
            // Assigned before the base call so the value is already in place when base.BindCommand
            // runs.
            _firstControlName = "StockTextBox";
            base.BindCommand();

            // Both viewers send wheel events to one handler, which scrolls the outer View1 instead
            // of the document itself.
            FlowDocRdr.PreviewMouseWheel += new MouseWheelEventHandler(OnPreviewMouseWheelScrolled);
            AdvFlowDocRdr.PreviewMouseWheel += new MouseWheelEventHandler(OnPreviewMouseWheelScrolled);

            CommandBinding saveCommand = new CommandBinding(ClientCommands.SaveClientCommand);
            saveCommand.Executed += new ExecutedRoutedEventHandler(SaveClientHandle);
            this.CommandBindings.Add(saveCommand);

            CommandBinding AdvEvaluation = new CommandBinding(PlanCommands.AdvEvaluation);
            AdvEvaluation.Executed += new ExecutedRoutedEventHandler(AdvEvaluationHandle);
            this.CommandBindings.Add(AdvEvaluation);

            CommandBinding ViewResult = new CommandBinding(PlanCommands.ViewResult);
            ViewResult.Executed += new ExecutedRoutedEventHandler(ViewResultHandle);
            this.CommandBindings.Add(ViewResult);

            CommandBinding ReEvaluation = new CommandBinding(PlanCommands.ReEvaluation);
            ReEvaluation.Executed += new ExecutedRoutedEventHandler(ReEvaluationHandle);
            this.CommandBindings.Add(ReEvaluation);
        }

        #endregion

        #region 内部方法

        /// <summary>
        /// 清除数据，回到最初状态
        /// </summary>
        /// <param name="all">是否含清除资产配置条</param>
        private void Clear(bool all)
        {
            // Empties T1 in the simple document only and unchecks every found radio button in both
            // documents. When all is true it also empties the four customer allocation boxes. Any
            // exception is logged and the rest of the reset is skipped.
            try
            {
                Object objectToFind = FlowDocRdr.Document.FindName("T1");
                if (objectToFind != null)
                {
                    if (objectToFind is TextBox)
                    {
                        TextBox tb = (TextBox)objectToFind;
                        tb.Text = "";
                    }
                }

                string radioName = "";
                int index = 1;
                bool loop = true;
		        // Scans question by question. For question N it tries R{N}1 to R{N}5, and the
		        // first missing option ends that question. If even option 1 is missing, the whole
		        // scan ends. For example, R11–R14 present and R15 missing moves on to R21, and a
		        // missing R31 stops after question 2. Numbering must therefore be contiguous, and
		        // options past 5 are never visited. SaveToXml and CalcRiskAttitude use the same
		        // pattern.
		        while (loop)
		        {
                    for (int i = 1; i < 6; i++)
                    {
                        radioName = string.Format("R{0}{1}", index, i);
                        objectToFind = FlowDocRdr.Document.FindName(radioName);
                        if (objectToFind == null)
                        {
                            if (i == 1)
                            {
                                loop = false;
                            }

                            break;
                        }

                        if (objectToFind is RadioButton)
                        {
                            RadioButton rb = (RadioButton)objectToFind;
                            if (rb.IsChecked == true)
                            {
                                rb.IsChecked = false;
                            }
                        }
		            }

                    index++;
		        }

                radioName = "";
                index = 1;
                loop = true;
                // Repeats the same scan on the advanced document, so both questionnaires lose
                // their selections whichever one is current.
                while (loop)
                {
                    for (int i = 1; i < 6; i++)
                    {
                        radioName = string.Format("R{0}{1}", index, i);
                        objectToFind = AdvFlowDocRdr.Document.FindName(radioName);
                        if (objectToFind == null)
                        {
                            if (i == 1)
                            {
                                loop = false;
                            }

                            break;
                        }

                        if (objectToFind is RadioButton)
                        {
                            RadioButton rb = (RadioButton)objectToFind;
                            if (rb.IsChecked == true)
                            {
                                rb.IsChecked = false;
                            }
                        }
                    }

                    index++;
                }

                // ReEvaluationHandle passes false to keep the client's allocation, while Load and
                // Restore pass true.
                if (all)
                {
                    StockTextBox.Text = "";
                    BondTextBox.Text = "";
                    CashTextBox.Text = "";
                    OtherTextBox.Text = "";
                }
            }
            catch (Exception e)
            {
                VeldedexExtension.ShowDebugException(e);
                Logger.GetLogger().Error(e);
            }
        }

        /// <summary>
        /// 检查是否所有问题都已回答
        /// </summary>
        /// <returns></returns>
        private bool CheckValid()
        {
            Object objectToFind = _currentFlowDocument.Document.FindName("T1");
            if (objectToFind != null)
            {
                if (objectToFind is TextBox)
                {
                    TextBox tb = (TextBox)objectToFind;
                    if (double.IsNaN(tb.Text.ToDouble(double.NaN)))
                    {
                        Common.MessageBoxShow("请填上最大承受损失比例！");
                        tb.Focus();
                        return false;
                    }
                }
            }

            string radioName = "";
            int index = 1;
            bool loop = true;
            // For each question, the inner loop stops early at the first checked option. If it
            // reaches a missing option at position 2 or later without finding a checked one, the
            // question is unanswered. For example, R21–R24 unchecked and R25 missing shows the
            // message. A missing R{N}1 ends the check as valid.
            while (loop)
            {
                // A question has at most five options, so a sixth is never found either.
                for (int i = 1; i < 7; i++)
                {
                    radioName = string.Format("R{0}{1}", index, i);
                    objectToFind = _currentFlowDocument.Document.FindName(radioName);
                    if (objectToFind == null)
                    {
                        if (i == 1)
                        {
                            loop = false;
                        }
                        else
                        {
                            Common.MessageBoxShow("请回答所有的问题！");
                            return false;
                        }

                        break;
                    }

                    if (objectToFind is RadioButton)
                    {
                        RadioButton rb = (RadioButton)objectToFind;
                        if (rb.IsChecked == true)
                        {
                            // Question answered, so skip its remaining options and move on to the
                            // next index.
                            break;   
                        }
                    }
                }

                index++;
            }

            return true;
        }

        private void LoadQuestions(FlowDocumentScrollViewer flowDoc, string fileName)
        {
            // A missing file is skipped silently, leaving the viewer with the document it already
            // had.
            if (File.Exists(fileName))
            {
                // 从指定文件中读取文档。
                FileStream fs = new FileStream(fileName, FileMode.Open, FileAccess.Read);
                if (fs == null)
                {
                    return;
                }

                try
                {
                    // Parses the whole file as XAML. A root that is not a FlowDocument is turned
                    // into a XamlParseException. Both kinds of failure are only logged, so the
                    // questionnaire can appear empty without any error shown.
                    FlowDocument doc = XamlReader.Load(fs) as FlowDocument;
                    if (doc == null)
                    {
                        throw new XamlParseException("The speicifed file could not be loaded as a FlowDocument.");
                    }

                    flowDoc.Document = doc;
                }
                catch (XamlParseException exp)
                {
                    VeldedexExtension.ShowDebugException(exp);
                    Logger.GetLogger().Error(exp);
                }
                catch (Exception e)
                {
                    VeldedexExtension.ShowDebugException(e);
                    Logger.GetLogger().Error(e);
                }
            }
        }

        #endregion

        /// <summary>
        /// 加载客户信息
        /// </summary>
        public override void Load()
        {
            // Reloads only when the globally selected client has changed. Returning to the same
            // client keeps the on-screen answers and snapshots.
            if (CurrentClientID == GlobalDataInstance.Instance.CurrentClientID)
                return;

            CurrentClientID = GlobalDataInstance.Instance.CurrentClientID;
            // Resets the snapshots so nothing from the previous client counts as saved.
            _oldAssetString = "";
            _oldObjectString = "";

            // Placeholder results carry version and client id, so Save still has objects to fill
            // if the fetch finds nothing.
            _questionResult = new QuestionResult();
            _questionResult.Version = _version;
            _questionResult.ClientId = CurrentClientID;

            _riskResult = new RiskResult();
            _riskResult.Version = _version;
            _riskResult.ClientId = CurrentClientID;

            // Empties both questionnaires and the allocation boxes right away, before the
            // background fetch, so the previous client's answers are not left on screen.
            Clear(true);

            Action t1 = () =>
                {
                    // GetResult may replace either object through ref, including with null. The
                    // checks below rebuild any null result with the same version and client id.
                    RiskEvaluation.GetResult(_version, ref _questionResult, ref _riskResult);
                    if (_questionResult == null)
                    {
                        _questionResult = new QuestionResult();
                        _questionResult.Version = _version;
                        _questionResult.ClientId = CurrentClientID;
                    }
                    
                    if (_riskResult == null)
                    {
                        _riskResult = new RiskResult();
                        _riskResult.Version = _version;
                        _riskResult.ClientId = CurrentClientID;
                    }

                    if (_riskResult != null)
                    {
                        try
                        {
                            // Risk capacity is fetched again on every load and narrowed to short.
                            // A failure here is logged and the earlier value is kept.
                            _riskResult.RiskCapacity = (short)RiskEvaluation.GetRiskCapacity();
                        }
                        catch (Exception e)
                        {
                            VeldedexExtension.ShowDebugException(e);
                            Logger.GetLogger().Error(e);
                        }

                        // When ResultId is 0, the customer allocation is seeded with the values
                        // returned by GetAssetAllocation. A stored result keeps its own customer
                        // split.
                        if (_riskResult.ResultId == 0)
                        {
                            double stockDefault = 0;
                            double bondDefault = 0;
                            double cashDefault = 0;
                            double otherDefault = 0;
                            try
                            {
                                RiskEvaluation.GetAssetAllocation(ref stockDefault, ref bondDefault, ref cashDefault, ref otherDefault);
                                _riskResult.Stock_Customer = (decimal)stockDefault;
                                _riskResult.Bond_Customer = (decimal)bondDefault;
                                _riskResult.Cash_Customer = (decimal)cashDefault;
                                _riskResult.Other_Customer = (decimal)otherDefault;
                            }
                            catch (Exception e)
                            {
                                VeldedexExtension.ShowDebugException(e);
                                Logger.GetLogger().Error(e);
                            }
                        }
                    }
                };

            Action t2 = () =>
                {
                    // Runs after the fetch and moves the fetched values into the controls, then
                    // decides whether the questionnaire or the result panel is shown.
                    if (_questionResult != null && _riskResult != null)
                    {
                        Restore();                        
                        AdjustShowArea();
                    }
                };

            ThreadOP.Run(t1, t2);
        }

        /// <summary>
        /// 重置问卷调查
        /// </summary>
        private void Restore()
        {
            // Rebuilds every control from the in-memory _riskResult and _questionResult. Stored
            // fractions are shown as percentages with two decimals, for example 0.35 becomes
            // "35.00". Cancel also uses this method to undo edits.
            try
            {
                Clear(true);

                if (_riskResult != null)
                {
                    DefaultStockText.Text = (_riskResult.Stock_Default * 100).ToString("f2");
                    DefaultBondText.Text = (_riskResult.Bond_Default * 100).ToString("f2");
                    DefaultCashText.Text = (_riskResult.Cash_Default * 100).ToString("f2");
                    DefaultOtherText.Text = (_riskResult.Other_Default * 100).ToString("f2");

                    StockTextBox.Text = (_riskResult.Stock_Customer * 100).ToString("f2");
                    BondTextBox.Text = (_riskResult.Bond_Customer * 100).ToString("f2");
                    CashTextBox.Text = (_riskResult.Cash_Customer * 100).ToString("f2");
                    OtherTextBox.Text = (_riskResult.Other_Customer * 100).ToString("f2");

                    RiskCapacityText.Text = _riskResult.RiskCapacity.ToString();
                    RiskAttitudeText.Text = _riskResult.RiskAttitude.ToString();
                    MaxLostRateText.Text = _riskResult.MaxLostRate.ToString() + "%";

                    // Places the stored capacity and attitude scores on the risk matrix.
                    RiskMatrix.SetScore(_riskResult.RiskCapacity, _riskResult.RiskAttitude);
                }

                if (_questionResult != null && _questionResult.Result != null)
                {
                    // Re-checks the saved answers. This may also switch _currentFlowDocument to
                    // the advanced questionnaire according to the saved flag.
                    LoadFromXml(_questionResult.Result.ToString());
                }

                // Both charts parse the text boxes just filled, so they must run after the texts
                // are set. ReCalculateChange also overwrites OtherTextBox with the computed
                // remainder.
                RefreshDefaultChart();
                ReCalculateChange();               
            }
            catch (Exception e)
            {
                VeldedexExtension.ShowDebugException(e);
                Logger.GetLogger().Error(e);
            }
        }

        /// <summary>
        /// 指定问卷的调整值
        /// </summary>
        /// <returns></returns>
        private string GetAssetString()
        {
            // Joins the four allocation boxes as "stock:bond:cash:other", for example
            // "50.00:30.00:10.00:10.00". Only IsModified and the snapshots use this value.
            StringBuilder sb = new StringBuilder();
            sb.Append(StockTextBox.Text.Trim());
            sb.Append(":");
            sb.Append(BondTextBox.Text.Trim());
            sb.Append(":");
            sb.Append(CashTextBox.Text.Trim());
            sb.Append(":");
            sb.Append(OtherTextBox.Text.Trim());

            return sb.ToString();
        }

        /// <summary>
        /// 加载保存的问卷回答
        /// 注：问卷中的控件名称对应问卷搞的答案位置，如：第一行第一列的完全不熟悉问题的名称为R11；如果问卷修降改需要修改XML中记录的相应位置
        /// </summary>
        /// <param name="anwsers">保存问卷回答的XML</param>
        private void LoadFromXml(string anwsers)
        {
            // An empty answer string leaves every control and _currentFlowDocument unchanged.
            if (string.IsNullOrEmpty(anwsers))
            {
                return;
            }

            try
            {
                Object objectToFind = null;

                XmlDocument outDoc = new XmlDocument();
                outDoc.LoadXml(anwsers);
                XmlNode answersNode = outDoc.SelectSingleNode("//Answers");
                // A missing flag or flag "0" selects the simple questionnaire, and any other value
                // selects the advanced one. Only the pointer changes here. Visibility is set later
                // by AdjustShowArea or the toggle handlers.
                if (answersNode.Attributes["flag"] == null || answersNode.Attributes["flag"].InnerText == "0")
                {
                    _currentFlowDocument = FlowDocRdr;
                }
                else
                {
                    _currentFlowDocument = AdvFlowDocRdr;
                }
                
                XmlNodeList nodeList = outDoc.SelectNodes("//Answers/Answer");
                string controlName;
                foreach (XmlNode node in nodeList)
                {
                    // Each Answer's id names a control in the selected document. A TextBox
                    // receives the stored text, and a RadioButton is simply checked, with its
                    // stored Tag text ignored. Ids not found in the document are skipped.
                    controlName = node.Attributes["id"].InnerText;

                    objectToFind = _currentFlowDocument.Document.FindName(controlName);
                    if (objectToFind != null)
                    {
                        if (objectToFind is TextBox)
                        {
                            TextBox textBox = (TextBox)objectToFind;
                            textBox.Text = node.InnerText;
                        }

                        if (objectToFind is RadioButton)
                        {
                            RadioButton rb = (RadioButton)objectToFind;
                            rb.IsChecked = true;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                VeldedexExtension.ShowDebugException(e);
                Logger.GetLogger().Error(e);
            }
        }

        /// <summary>
        /// 把问卷的答案转为为XML
        /// 注：问卷中的控件名称对应问卷搞的答案位置，如：第一行第一列的完全不熟悉问题的名称为R11；如果问卷修降改需要修改XML中记录的相应位置
        /// </summary>
        /// <returns>问卷的答案XML</returns>
        private string SaveToXml()
        {
            // Builds XML by concatenating strings, for example <Answers flag='0'><Answer
            // id='T1'>25</Answer><Answer id='R13'>4</Answer></Answers>. The values are written as
            // they are, without escaping.
            try
            {
                Object objectToFind = null;

                StringBuilder outString = new StringBuilder();
                // Stays false when T1 is empty and no option is checked. The method then returns
                // "", which Save treats as nothing to store.
                bool hasAnwsers = false;
                //flag标记问卷类型：0-简单问卷，1-高级问卷
                outString.AppendFormat("<Answers flag='{0}'>", _currentFlowDocument == FlowDocRdr ? "0" : "1");
                objectToFind = _currentFlowDocument.Document.FindName("T1");
                if (objectToFind != null)
                {
                    if (objectToFind is TextBox)
                    {
                        TextBox tb = (TextBox)objectToFind;
                        string anwser = tb.Text.Trim();
                        if (!string.IsNullOrEmpty(anwser))
                        {
                            hasAnwsers = true;
                            outString.AppendFormat("<Answer id='{0}'>{1}</Answer>", "T1", anwser);
                        }
                    }
                }

                string radioName = "";
                int index = 1;
                bool loop = true;
                while (loop)
                {
                    for (int i = 1; i < 6; i++)
                    {
                        radioName = string.Format("R{0}{1}", index, i);
                        objectToFind = _currentFlowDocument.Document.FindName(radioName);
                        if (objectToFind == null)
                        {
                            if (i == 1)
                            {
                                loop = false;
                            }

                            break;
                        }

                        if (objectToFind is RadioButton)
                        {
                            RadioButton rb = (RadioButton)objectToFind;
                            if (rb.IsChecked == true)
                            {
                                hasAnwsers = true;   
                                
                                // Stores the option's Tag as the answer value. A checked option
                                // with no Tag throws here, and the catch makes the whole method
                                // return "".
                                outString.AppendFormat("<Answer id='{0}'>{1}</Answer>", radioName, rb.Tag.ToString());
                            }
                        }
                    }

                    index++;
                }

                outString.Append("</Answers>");

                if (hasAnwsers)
                {
                    return outString.ToString(); 
                }
            }
            catch (Exception e)
            {
                VeldedexExtension.ShowDebugException(e);
                Logger.GetLogger().Error(e);
            }

            return "";
        }

        /// <summary>
        /// 计算风险偏好分数
        /// </summary>
        /// <returns></returns>
        private int CalcRiskAttitude()
        {
            // Adds the clamped T1 value to the integer Tags of every checked option in the current
            // questionnaire. For example, T1 = 30 with checked Tags 3, 5 and 2 gives 40.
            int result = 0;

            try
            {
                Object objectToFind = _currentFlowDocument.Document.FindName("T1");
                if (objectToFind != null)
                {
                    if (objectToFind is TextBox)
                    {
                        TextBox tb = (TextBox)objectToFind;
                        string anwser = tb.Text.ToString();
                        if (!string.IsNullOrEmpty(anwser))
                        {
                            // T1 is rounded to a whole number and clamped to the range 0 to 50. For
                            // example, 70 counts as 50, 12.5 as 13 and -5 as 0.
                            int tempAnwser = VeldedexExtension.ToInt32(anwser);
                            if (tempAnwser < 0)
                            {
                                tempAnwser = 0;
                            }
                            else if (tempAnwser > 50)
                            {
                                tempAnwser = 50;
                            }

                            result = tempAnwser;
                        }
                    }
                }

                string radioName = "";
                int index = 1;
                bool loop = true;
                while (loop)
                {
                    for (int i = 1; i < 6; i++)
                    {
                        radioName = string.Format("R{0}{1}", index, i);
                        objectToFind = _currentFlowDocument.Document.FindName(radioName);
                        if (objectToFind == null)
                        {
                            if (i == 1)
                            {
                                loop = false;
                            }

                            break;
                        }

                        if (objectToFind is RadioButton)
                        {
                            RadioButton rb = (RadioButton)objectToFind;
                            if (rb.IsChecked == true)
                            {
                                // A Tag that is not an integer throws here. The catch then logs it
                                // and the method returns the sum collected so far.
                                result += int.Parse(rb.Tag.ToString());
                            }
                        }
                    }

                    index++;
                }
            }
            catch (Exception e)
            {
                VeldedexExtension.ShowDebugException(e);
                Logger.GetLogger().Error(e);
            }

            return result;
        }

        /// <summary>
        /// 刷新风险承受能力及风险偏好结果并重新计算资产配置
        /// </summary>
        private void RefreshResult()
        {
            // Unchanged answers keep the result panel as Restore or the last refresh left it, and
            // no recalculation is requested.
            if (_oldObjectString == SaveToXml())
            {
                return;
            }

            // The attitude score is recomputed from the current answers. Risk capacity and the
            // maximum loss rate are still shown from _riskResult as it stands.
            int score = CalcRiskAttitude();

            //显示结果
            RiskAttitudeText.Text = score.ToString();
            RiskMatrix.SetScore(_riskResult.RiskCapacity, score);
            MaxLostRateText.Text = _riskResult.MaxLostRate.ToString() + "%";

            RiskResult _tempResult = null;
            // The local _tempResult is shared by both lambdas. t1 fills it in the background and
            // t2 copies its default split into the text boxes. Save later reads those boxes back,
            // so the texts are how a new recommendation reaches _riskResult.
            Action t1 = () =>
                {
                    _tempResult = RiskEvaluation.CalcResult(score);
                };

            Action t2 = () =>
                {
                    if (_tempResult != null)
                    {
                        DefaultStockText.Text = (_tempResult.Stock_Default * 100).ToString("f2");
                        DefaultBondText.Text = (_tempResult.Bond_Default * 100).ToString("f2");
                        DefaultCashText.Text = (_tempResult.Cash_Default * 100).ToString("f2");
                        DefaultOtherText.Text = (_tempResult.Other_Default * 100).ToString("f2");

                        RefreshDefaultChart();
                        ReCalculateChange();
                    }
                };

            ThreadOP.Run(t1, t2);
        }

        /// <summary>
        /// 刷新推荐配置比例
        /// </summary>
        private void RefreshDefaultChart()
        {
            try
            {
                // The chart is hidden while its four points (stock, bond, cash, other in that
                // order) are set from the default texts. If a text fails to parse, for example
                // when it is empty, the exception skips the line that makes the chart visible
                // again, so it stays hidden.
                DefaultAssetsPie.Visibility = Visibility.Hidden;

                (DefaultAssetsPie.Series[0] as Visifire.Charts.DataSeries).DataPoints[0].YValue = double.Parse(DefaultStockText.Text);
                (DefaultAssetsPie.Series[0] as Visifire.Charts.DataSeries).DataPoints[1].YValue = double.Parse(DefaultBondText.Text);
                (DefaultAssetsPie.Series[0] as Visifire.Charts.DataSeries).DataPoints[2].YValue = double.Parse(DefaultCashText.Text);
                (DefaultAssetsPie.Series[0] as Visifire.Charts.DataSeries).DataPoints[3].YValue = double.Parse(DefaultOtherText.Text);
                
                DefaultAssetsPie.Visibility = Visibility.Visible;
            }
            catch (Exception e)
            {
                VeldedexExtension.ShowDebugException(e);
                Logger.GetLogger().Error(e);
            }
        }

        /// <summary>
        /// 重新计算配置调整情况
        /// </summary>
        private void ReCalculateChange()
        {
            try
            {
                // For stock, bond and cash, an empty box counts as 0 and the adjustment shown is
                // default minus customer. Other is not read from its box. It is set to 100 minus
                // the other three and written back. For example, defaults 40/30/20/10 and customer
                // 50/30/10 give other 10.00, with adjustments -10.00%, 0.00%, 10.00% and 0.00%.
                // Customer values over 100 in total make other negative.
                RealAssetsPie.Visibility = Visibility.Hidden;

                #region 重新计算偏差显示
                
                double defaultStock = 0;
                double chStock = 0;
                double total = 0;
                if (!string.IsNullOrEmpty(DefaultStockText.Text))
                {
                    defaultStock = double.Parse(DefaultStockText.Text);
                }
                if (!string.IsNullOrEmpty(StockTextBox.Text))
                {
                    chStock = double.Parse(StockTextBox.Text);
                }
                total += chStock;
                (RealAssetsPie.Series[0] as Visifire.Charts.DataSeries).DataPoints[0].YValue = chStock;
                AdjustedStockText.Text = (defaultStock - chStock).ToString("f2") + "%";

                double defaultBond = 0;
                double chBond = 0;
                if (!string.IsNullOrEmpty(DefaultBondText.Text))
                {
                    defaultBond = double.Parse(DefaultBondText.Text);
                }
                if (!string.IsNullOrEmpty(BondTextBox.Text))
                {
                    chBond = double.Parse(BondTextBox.Text);
                }
                total += chBond;
                (RealAssetsPie.Series[0] as Visifire.Charts.DataSeries).DataPoints[1].YValue = chBond;
                AdjustedBondText.Text = (defaultBond - chBond).ToString("f2") + "%";

                double defautCash = 0;
                double chCash = 0;
                if (!string.IsNullOrEmpty(DefaultCashText.Text))
                {
                    defautCash = double.Parse(DefaultCashText.Text);
                }
                if (!string.IsNullOrEmpty(CashTextBox.Text))
                {
                    chCash = double.Parse(CashTextBox.Text);
                }
                total += chCash;
                (RealAssetsPie.Series[0] as Visifire.Charts.DataSeries).DataPoints[2].YValue = chCash;
                AdjustedCashText.Text = (defautCash - chCash).ToString("f2") + "%";

                double defaultOtherStock = 0;
                double chOtherStock = 0;
                if (!string.IsNullOrEmpty(DefaultOtherText.Text))
                {
                    defaultOtherStock = double.Parse(DefaultOtherText.Text);
                }
                
                // Derives the remainder, so the client's split always adds up to 100 whatever
                // OtherTextBox held before.
                chOtherStock = 100 - total;
                OtherTextBox.Text = chOtherStock.ToString("f2");
                AdjustedOtherText.Text = (defaultOtherStock - chOtherStock).ToString("f2") + "%";
                (RealAssetsPie.Series[0] as Visifire.Charts.DataSeries).DataPoints[3].YValue = chOtherStock;
              
                #endregion

                RealAssetsPie.Visibility = Visibility.Visible;
            }
            catch (Exception e)
            {
                VeldedexExtension.ShowDebugException(e);
                Logger.GetLogger().Error(e);
            }
        }

        /// <summary>
        /// 保存问卷答案和配置，计算并保存风险承受水平和风险偏好
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SaveClientHandle(object sender,ExecutedRoutedEventArgs e)
        {
            // The returned flag is ignored because the save command gives no feedback beyond the
            // messages Save shows itself.
            Save(null);
        }

        /// <summary>
        /// 执行保存
        /// </summary>
        /// <param name="threadCompletedHandle">线程结束后执行的回调函数</param>
        /// <returns>成功返回true</returns>
        public override bool Save(Action threadCompletedHandle)
        {
            // Invalid answers stop the save before anything is written to the result objects.
            if (!CheckValid())
            {
                return false;
            }

            bool saveSucceed = false;
            // When nothing changed, no save is started and the method still returns true. The
            // callback is then not invoked either.
            if (IsModified)
            {
                // Uses the same serialization that IsModified compares. Later this exact string
                // becomes the new snapshot, rather than a fresh serialization.
                string anwsers = SaveToXml();
                if (string.IsNullOrEmpty(anwsers))
                {
                    return false;
                }

                try
                {
                    // Parses the string with XmlDocument and then converts the root to an XElement
                    // for QuestionResult.Result. The XmlDocument is also queried below to find the
                    // loss rate.
                    XmlDocument result = new XmlDocument();
                    result.LoadXml(anwsers);
                    _questionResult.Result = System.Xml.Linq.XElement.Parse(result.DocumentElement.OuterXml);
                    _riskResult.RiskAttitude = (short)CalcRiskAttitude();

                    // Percent texts become fractions, for example "35.00" becomes 0.35. An empty
                    // box counts as 0, and unparsable text throws into the catch below.
                    _riskResult.Stock_Default = string.IsNullOrEmpty(DefaultStockText.Text) ? 0 : decimal.Parse(DefaultStockText.Text) / 100;
                    _riskResult.Bond_Default = string.IsNullOrEmpty(DefaultBondText.Text) ? 0 : decimal.Parse(DefaultBondText.Text) / 100;
                    _riskResult.Cash_Default = string.IsNullOrEmpty(DefaultCashText.Text) ? 0 : decimal.Parse(DefaultCashText.Text) / 100;
                    _riskResult.Other_Default = string.IsNullOrEmpty(DefaultOtherText.Text) ? 0 : decimal.Parse(DefaultOtherText.Text) / 100;
                    _riskResult.Stock_Customer = string.IsNullOrEmpty(StockTextBox.Text) ? 0 : decimal.Parse(StockTextBox.Text) / 100;
                    _riskResult.Bond_Customer = string.IsNullOrEmpty(BondTextBox.Text) ? 0 : decimal.Parse(BondTextBox.Text) / 100;
                    _riskResult.Cash_Customer = string.IsNullOrEmpty(CashTextBox.Text) ? 0 : decimal.Parse(CashTextBox.Text) / 100;
                    _riskResult.Other_Customer = string.IsNullOrEmpty(OtherTextBox.Text) ? 0 : decimal.Parse(OtherTextBox.Text) / 100;

                    if (result != null)
                    {
                        // The maximum loss rate comes from the T1 text when present. Otherwise one
                        // of the options R91–R94 sets it to 10, 20, 30 or 40. If none of these is
                        // found, the earlier value stays.
                        XmlNode answer = result.SelectSingleNode("//Answer[@id='T1']");
                        if (answer != null)
                        {
                            string t = answer.InnerText;
                            if (!string.IsNullOrEmpty(t))
                            {
                                _riskResult.MaxLostRate = decimal.Parse(t);
                            }
                        }
                        else
                        {
                            answer = result.SelectSingleNode("//Answer[@id='R91']");//10%
                            if (answer != null)
                                _riskResult.MaxLostRate = 10;

                            answer = result.SelectSingleNode("//Answer[@id='R92']");//20%
                            if (answer != null)
                                _riskResult.MaxLostRate = 20;

                            answer = result.SelectSingleNode("//Answer[@id='R93']");//30%
                            if (answer != null)
                                _riskResult.MaxLostRate = 30;

                            answer = result.SelectSingleNode("//Answer[@id='R94']");//40%
                            if (answer != null)
                                _riskResult.MaxLostRate = 40;
                        }
                    }
                }
                catch (Exception e)
                {
                    // A failure here shows an error and returns false. Fields assigned before the
                    // failure stay changed in memory, but nothing is persisted.
                    Logger.GetLogger().Error(e);
                    Common.MessageBoxShow("风险评估保存失败!", MessageBoxImage.Error);
                    return false;
                }

                #region 线程保存
                ////////线程保存数据////////////
                Action t1 = () =>
                    {
                        try
                        {
                            // SaveResult may replace both objects through ref. An exception leaves
                            // saveSucceed false, so the snapshots stay old and IsModified keeps
                            // reporting changes.
                            RiskEvaluation.SaveResult(ref _questionResult, ref _riskResult);
                            saveSucceed = true;
                        }
                        catch
                        {
                            saveSucceed = false;
                        }
                    };

                Action t2 = () =>
                    {
                        // The snapshots and callback are updated only after a successful
                        // background save. The true returned below comes earlier, before the save
                        // has finished.
                        if (saveSucceed)
                        {
                            //执行完线程后，当作已保存
                            _oldObjectString = anwsers;
                            _oldAssetString = GetAssetString();

                            //线程执行完后执行回调
                            if (threadCompletedHandle != null)
                            {
                                threadCompletedHandle();
                            }
                        }
                    };
                ThreadOP.Run(t1, t2);

                #endregion
            }

            return true;
        }

        /// <summary>
        /// 进行高级测评
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void AdvEvaluationHandle(object sender, ExecutedRoutedEventArgs e)
        {
            // Switches between the simple and advanced questionnaires, showing the advanced-test
            // panel only next to the simple one. When neither viewer is visible, for example while
            // results are shown, nothing switches and only the toolbar is refreshed.
            if (FlowDocRdr.IsVisible)
            {
                FlowDocRdr.Visibility = Visibility.Collapsed;
                AdvFlowDocRdr.Visibility = Visibility.Visible;

                _currentFlowDocument = AdvFlowDocRdr;
                AdvPanel.Visibility = Visibility.Collapsed;
            }
            else if (AdvFlowDocRdr.IsVisible)
            {
                AdvFlowDocRdr.Visibility = Visibility.Collapsed;
                FlowDocRdr.Visibility = Visibility.Visible;

                _currentFlowDocument = FlowDocRdr;
                AdvPanel.Visibility = Visibility.Visible;
            }

            AdjustToolBarButtons();
        }

        /// <summary>
        /// 查看风险承受能力、风险偏好及资产配置结果
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ViewResultHandle(object sender, ExecutedRoutedEventArgs e)
        {
            try
            {
                //查看前自动保存
                Save(null);

                // Uses IsVisible to decide which direction to switch. The questionnaire showing
                // means results are requested, and otherwise the view goes back to the current
                // questionnaire.
                if (_currentFlowDocument.IsVisible)
                {
                    // The questionnaire stays in front until every question is answered. Save
                    // above has already run, or refused, before this check.
                    if (!CheckValid())
                    {
                        return;
                    }
                    
                    FlowDocRdr.Visibility = Visibility.Collapsed;
                    AdvFlowDocRdr.Visibility = Visibility.Collapsed;
                    RiskResultGroupBox.Visibility = Visibility.Visible;
                    AssetsResultGroupBox.Visibility = Visibility.Visible;
                    AdvPanel.Visibility = Visibility.Collapsed;

                    // The result panel is shown first and then refreshed. The recalculated
                    // recommendation arrives asynchronously.
                    RefreshResult();
                }
                else
                {
                    RiskResultGroupBox.Visibility = Visibility.Collapsed;
                    AssetsResultGroupBox.Visibility = Visibility.Collapsed;
                    // Goes back to whichever questionnaire is current, and shows the advanced-test
                    // panel only for the simple one.
                    _currentFlowDocument.Visibility = Visibility.Visible;
                    if (_currentFlowDocument == FlowDocRdr)
                    {
                        AdvPanel.Visibility = Visibility.Visible;
                    }

                }

                AdjustToolBarButtons();
            }
            catch (Exception e1)
            {
                VeldedexExtension.ShowDebugException(e1);
                Logger.GetLogger().Error(e1);
            }
        }

        /// <summary>
        /// 问卷调查重新评测
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ReEvaluationHandle(object sender, ExecutedRoutedEventArgs e)
        {
            try
            {
                // Nothing is reset unless the user confirms.
                if (Common.MessageBoxEx(null, "确定要重新进行风险评估？", MessageBoxButton.OKCancel))
                {
                    // Clears the answers in both questionnaires but keeps the client's allocation
                    // boxes. The snapshots are not touched, so the cleared answers count as a
                    // change.
                    Clear(false);
                    if (!_currentFlowDocument.IsVisible)
                    {
                        RiskResultGroupBox.Visibility = Visibility.Collapsed;
                        AssetsResultGroupBox.Visibility = Visibility.Collapsed;
                        _currentFlowDocument.Visibility = Visibility.Visible;
                        if (_currentFlowDocument == FlowDocRdr)
                        {
                            AdvPanel.Visibility = Visibility.Visible;
                            // Hides the save button when returning to the simple questionnaire
                            // from the results.
                            AjustSaveButton(false);
                        }
                    }

                    AdjustToolBarButtons();
                }
            }
            catch (Exception e1)
            {
                VeldedexExtension.ShowDebugException(e1);
                Logger.GetLogger().Error(e1);
            }
        }

        /// <summary>
        /// 重置焦点
        /// </summary>
        public override void ResetFocus()
        {
            this.Focus();
        }

        private void AjustSaveButton(bool isVisable)
        {
            // Shows or hides the toolbar save button.
            toolbar.BTN_Save.Visibility = isVisable ? Visibility.Visible : Visibility.Collapsed;
        }

        /// <summary>
        /// 调整工具栏按钮
        /// </summary>
        private void AdjustToolBarButtons()
        {
            // Saving is offered only while the result panel is visible. The view-result button
            // label switches between viewing answers and viewing results, and the questionnaire
            // toggle is hidden then.
            if (RiskResultGroupBox.IsVisible)
            {
                toolbar.BTN_Save.Visibility = Visibility.Visible;
                toolbar.BTN_AdvEvaluation.Visibility = Visibility.Collapsed;

                toolbar.BTN_ViewResult.Content = "查看答案";
            }
            else
            {
                toolbar.BTN_Save.Visibility = Visibility.Collapsed;
                toolbar.BTN_AdvEvaluation.Visibility = Visibility.Visible;

                toolbar.BTN_ViewResult.Content = "查看结果";
            }

            // The toggle button is labeled with the questionnaire it would switch to: advanced
            // while on the simple one, simple otherwise.
            if (_currentFlowDocument == FlowDocRdr)
            {
                toolbar.BTN_AdvEvaluation.Content = "高级评测";
            }
            else
            {
                toolbar.BTN_AdvEvaluation.Content = "简单评测";
            }
        }

        /// <summary>
        /// 调整显示区域
        /// </summary>
        private void AdjustShowArea()
        {
            try
            {
                // A saved question result (ResultId not 0) opens the result panel. Snapshots are
                // taken from the restored controls, so IsModified is false right after loading.
                if (_questionResult.ResultId != 0)
                {
                    FlowDocRdr.Visibility = Visibility.Collapsed;
                    AdvFlowDocRdr.Visibility = Visibility.Collapsed;
                    RiskResultGroupBox.Visibility = Visibility.Visible;
                    AssetsResultGroupBox.Visibility = Visibility.Visible;
                    AdvPanel.Visibility = Visibility.Collapsed;

                    _oldAssetString = GetAssetString();
                    _oldObjectString = SaveToXml();
                }
                else
                {
                    // With no saved answers, the view always returns to the simple questionnaire,
                    // even if the advanced one was current before. The snapshots keep whatever
                    // value they had.
                    _currentFlowDocument = FlowDocRdr;
                    FlowDocRdr.Visibility = Visibility.Visible;
                    AdvFlowDocRdr.Visibility = Visibility.Collapsed;
                    RiskResultGroupBox.Visibility = Visibility.Collapsed;
                    AssetsResultGroupBox.Visibility = Visibility.Collapsed;
                    AdvPanel.Visibility = Visibility.Visible;
                }

                AdjustToolBarButtons();
            }
            catch (Exception e)
            {
                VeldedexExtension.ShowDebugException(e);
                Logger.GetLogger().Error(e);
            }
        }

        /// <summary>
        /// 取消修改
        /// </summary>
        public override void Cancel()
        {
            // Undoes unsaved edits from the in-memory results. After a successful save these hold
            // the saved values, and nothing is fetched from storage again.
            Restore();

            RefreshDefaultChart();
            ReCalculateChange();

            // Picks the questionnaire or result layout again, and retakes the snapshots when a
            // saved result exists.
            AdjustShowArea();
        }

        #region 比例输入

        private void AssetTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Recomputes the adjustments and the client pie on each text change of the box this
            // handler is attached to.
            ReCalculateChange();
        }

        #endregion

        #region 鼠标滚动事件处理

        private void OnPreviewMouseWheelScrolled(object sender, MouseWheelEventArgs e)
        {
            ScrollViewer sv = View1;
            // Moves the outer scroll viewer by a third of twice the wheel delta. For example, a
            // delta of 120 scrolls up 80 units, and -120 scrolls down 80. The offset is clamped to
            // the range 0 to ExtentHeight.
            double offset = sv.VerticalOffset - (e.Delta * 2.0 / 6);
            if (offset < 0)
                sv.ScrollToVerticalOffset(0);
            else if (offset > sv.ExtentHeight)
                sv.ScrollToVerticalOffset(sv.ExtentHeight);
            else
                sv.ScrollToVerticalOffset(offset);

            // Marks the event handled so the document viewer does not also scroll its own content.
            e.Handled = true;
        }
        #endregion

        private void BTN_YES_Click(object sender, RoutedEventArgs e)
        {
            // Does the same switch as AdvEvaluationHandle: it moves to the advanced questionnaire
            // from the simple one or back, and updates the panel and toolbar to match.
            if (FlowDocRdr.IsVisible)
            {
                FlowDocRdr.Visibility = Visibility.Collapsed;
                AdvFlowDocRdr.Visibility = Visibility.Visible;

                _currentFlowDocument = AdvFlowDocRdr;
                AdvPanel.Visibility = Visibility.Collapsed;
            }
            else if (AdvFlowDocRdr.IsVisible)
            {
                AdvFlowDocRdr.Visibility = Visibility.Collapsed;
                FlowDocRdr.Visibility = Visibility.Visible;

                _currentFlowDocument = FlowDocRdr;
                AdvPanel.Visibility = Visibility.Visible;
            }

            AdjustToolBarButtons();
        }
    }
}
