/*
 * Loads per-cell data for rectangles laid out on a five-by-five lookup and highlights the cell
 * that matches a pair of scores. The constructor reads an XML file named in the settings. For each
 * rectangle it stores four formatted asset percentages and inclusive risk capacity and risk
 * attitude bounds as AssetsAttached properties, then fills the rectangle from _colors. SetScore
 * reads those bounds back, paints the first matching rectangle red and restores the base color of
 * the one it replaces, which it tracks in _selectedRectangle.
 */
namespace CFP.Dialog
{
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Ink;
    using System.Windows.Media;
    using System.Windows.Media.Animation;
    using System.Windows.Shapes;
    using System.Xml;
    using Utils;
    using VeldeDex.UI.Controls;

    /// <summary>
    /// Interaction logic for RiskMatrixCtrl.xaml
    /// </summary>
    public partial class RiskMatrixCtrl : UserControl
    {
        /// <summary>
        /// Indexed as [row][grid column - 1]. All five rows hold the same five entries, so a cell's
        /// base color depends only on its column.
        /// </summary>
        private Color[][] _colors = new Color[][]{
            new Color[] { Color.FromArgb(255,246,246,196),Color.FromArgb(255,222,230,206),Color.FromArgb(255,255,230,214),Color.FromArgb(255,239,213,188),Color.FromArgb(255,214,181,188)},
            new Color[] { Color.FromArgb(255,246,246,196),Color.FromArgb(255,222,230,206),Color.FromArgb(255,255,230,214),Color.FromArgb(255,239,213,188),Color.FromArgb(255,214,181,188)},
            new Color[] { Color.FromArgb(255,246,246,196),Color.FromArgb(255,222,230,206),Color.FromArgb(255,255,230,214),Color.FromArgb(255,239,213,188),Color.FromArgb(255,214,181,188)},
            new Color[] { Color.FromArgb(255,246,246,196),Color.FromArgb(255,222,230,206),Color.FromArgb(255,255,230,214),Color.FromArgb(255,239,213,188),Color.FromArgb(255,214,181,188)},
            new Color[] { Color.FromArgb(255,246,246,196),Color.FromArgb(255,222,230,206),Color.FromArgb(255,255,230,214),Color.FromArgb(255,239,213,188),Color.FromArgb(255,214,181,188)}
        };
        /// <summary>
        /// The rectangle SetScore last painted red, or null before the first match. When it is
        /// replaced, its base color is recomputed from its grid position.
        /// </summary>
        private Rectangle _selectedRectangle;

        public RiskMatrixCtrl()
        {
            InitializeComponent();

            AdjustColorForMatrix();
        }

        private void AdjustColorForMatrix()
        {
            try
            {
                string fileName = Setting.Instance.AssetallocationFile;
                XmlDocument document = new XmlDocument();

                // Any exception from here on, including a file that cannot be loaded, goes to the
                // empty catch, and rectangles not yet reached are left as they are.
                document.Load(fileName);

                foreach (UIElement element in MatrixGrid.Children)
                {
                    if (element is Rectangle)
                    {
                        int row = (int)element.GetValue(Grid.RowProperty);
                        // Grid column 1 maps to col 0. A rectangle in grid column 0 gives col -1,
                        // so its _colors lookup throws and the catch ends the loop.
                        int col =(int)element.GetValue(Grid.ColumnProperty) - 1;

                        // Positions run 1 to 25 row by row: row 2 in grid column 3 gives col 2 and
                        // position 2*5+2+1 = 13.
                        int nPosition = row*5+col+1;
                        XmlNode node = document.SelectSingleNode(string.Format("//AssetAllocation[@Position='{0}']",nPosition));
                        if (node != null)
                        {
                            // Each default share is multiplied by 100 and shown with two decimals,
                            // so 0.35 becomes "35.00%".
                            double dValue = node["Stock_Default"].ToDouble();
                            element.SetValue(AssetsAttached.StockProperty, (dValue * 100).ToString("f2") + "%");

                            dValue = double.Parse(node["Bond_Default"].InnerText);
                            element.SetValue(AssetsAttached.BondProperty, (dValue * 100).ToString("f2") + "%");

                            dValue = double.Parse(node["Cash_Default"].InnerText);
                            element.SetValue(AssetsAttached.CashProperty, (dValue * 100).ToString("f2") + "%");

                            dValue = double.Parse(node["Other_Default"].InnerText);
                            element.SetValue(AssetsAttached.OtherProperty, (dValue * 100).ToString("f2") + "%");

                            // The Min and Max attributes become the inclusive bounds SetScore
                            // tests. A rectangle with no matching node keeps the unset int value 0
                            // for all four bounds.
                            int nValue = int.Parse(node["RiskCapacity"].Attributes["Min"].InnerText);
                            element.SetValue(AssetsAttached.RiskCapacityMinProperty, nValue);

                            nValue = int.Parse(node["RiskCapacity"].Attributes["Max"].InnerText);
                            element.SetValue(AssetsAttached.RiskCapacityMaxProperty, nValue);

                            nValue = int.Parse(node["RiskAttitude"].Attributes["Min"].InnerText);
                            element.SetValue(AssetsAttached.RiskAttitudeMinProperty, nValue);

                            nValue = int.Parse(node["RiskAttitude"].Attributes["Max"].InnerText);
                            element.SetValue(AssetsAttached.RiskAttitudeMaxProperty, nValue);
                        }

                        ((Rectangle)element).Fill = new SolidColorBrush(_colors[row][col]);
                    }
                }
            }
            catch { }
        }

        public void SetScore(int riskCapacity, int riskAttitude)
        {
            foreach (UIElement element in MatrixGrid.Children)
            {
                if (!(element is Rectangle))
                    continue;

                int nRiskCapacityMin = (int)element.GetValue(AssetsAttached.RiskCapacityMinProperty);
                int nRiskCapacityMax = (int)element.GetValue(AssetsAttached.RiskCapacityMaxProperty);
                int nRiskAttitudeMin = (int)element.GetValue(AssetsAttached.RiskAttitudeMinProperty);
                int nRiskAttitudeMax = (int)element.GetValue(AssetsAttached.RiskAttitudeMaxProperty);

                // The bounds are inclusive: capacity 60 against 50–70 and attitude 30 against
                // 20–40 match, while a capacity of 71 would not.
                if ((riskCapacity < nRiskCapacityMin || riskCapacity > nRiskCapacityMax) ||
                    (riskAttitude < nRiskAttitudeMin || riskAttitude > nRiskAttitudeMax))
                    continue;

                if (_selectedRectangle != null)
                {
                    int row = (int)_selectedRectangle.GetValue(Grid.RowProperty);
                    int col = (int)_selectedRectangle.GetValue(Grid.ColumnProperty) - 1;

                    _selectedRectangle.Fill = new SolidColorBrush(_colors[row][col]);
                }

                _selectedRectangle = (Rectangle)element;
                _selectedRectangle.Fill = new SolidColorBrush(Colors.Red);
                // Only the first match in child order is selected. If nothing matches, the
                // previous selection stays red.
                break;
            }
        }
    }
}
