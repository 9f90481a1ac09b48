using System.Collections.Generic;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;

namespace FutureWealthCtl
{
    /// <summary>
    /// The future-wealth chart (Windows Forms, hosted in a WindowsFormsHost): one line per simulation
    /// run, the run's yearly cash against the client's age from ClientAge on.
    /// </summary>
    public class UserControl1 : UserControl
    {
        private readonly Chart _chart = new Chart { Dock = DockStyle.Fill };

        public UserControl1()
        {
            _chart.ChartAreas.Add(new ChartArea());
            _chart.Legends.Add(new Legend());
            Controls.Add(_chart);
        }

        public int ClientAge { get; set; }
        /// <summary>Run number to its yearly cash, the first year at ClientAge.</summary>
        public Dictionary<int, List<double>> ChartData { get; set; }
        /// <summary>Run number to its legend text.</summary>
        public Dictionary<int, string> SeriesName { get; set; }

        public string ChartTitle
        {
            set { _chart.Titles.Clear(); _chart.Titles.Add(value); }
        }

        public void RefreshChart()
        {
            _chart.Series.Clear();
            if (ChartData == null)
                return;
            foreach (KeyValuePair<int, List<double>> run in ChartData)
            {
                string name;
                if (SeriesName == null || !SeriesName.TryGetValue(run.Key, out name))
                    name = run.Key.ToString();
                Series series = new Series(name) { ChartType = SeriesChartType.Line };
                for (int i = 0; i < run.Value.Count; i++)
                    series.Points.AddXY(ClientAge + i, run.Value[i]);
                _chart.Series.Add(series);
            }
        }
    }
}
