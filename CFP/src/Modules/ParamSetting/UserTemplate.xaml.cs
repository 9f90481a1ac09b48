/*
 * Shows the current user's template clients and lets one be chosen as default. Load passes
 * ThreadOP.Run two actions, one fetching the list into TempClientList and one binding it to the
 * grid; the radio button handlers then read and rewrite the DefaultTemplate flags in that shared
 * list, and Save sends the first flagged client back. The edit button makes a client current and
 * switches views, and text blocks turn a numeric company type code into its display name.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using Dratezo.Tools.DataDictionary;
using CFP.Data;
using Dratezo.Entity;
using CFP.Utils;
using CFP.Controls;
using Visifire.Charts;
using CFP.Infrastructure;
using Unity;
using Microsoft.Win32;
using Dratezo.Tools;
using Dratezo.PlanAlgorithm;
namespace CFP.Modules.ParamSetting
{
    /// <summary>
    /// UserTemplate.xaml 的交互逻辑
    /// </summary>
    public partial class UserTemplate : UserControl
    {
        /// <summary>
        /// Null until Load's fetch has run; before then Save and the radio handlers throw inside
        /// their try blocks and change nothing.
        /// </summary>
        private List<sp_GetTemplateClientResult> TempClientList;

        public ViewNames ViewName { get { return ViewNames.ParamSetting; } }

        public bool IsModified { get { return false; } }

        public Guid CurrentClientID { get; set; }

        public void Load()
        {
            Action action1 = delegate
            {
                TempClientList = ClientListOP.GetTemplateClientList(GlobalDataInstance.Instance.CurrentUser.UserId);
            };

            Action action2 = delegate
            {
                this.GridTempClientList.DataContext = TempClientList;
            };
            // The binding action reads TempClientList, so it relies on running after the fetch.
            ThreadOP.Run(action1, action2);
           
        }

        /// <summary>
        /// Only the first row flagged as default is sent; returns false when TempClientList is
        /// still null or the loop throws.
        /// </summary>
        public bool Save(Action threadCompletedHandle)
        {
            try
            {
                for (int index = 0; index < TempClientList.Count; index++)
                {
                    if (TempClientList[index].DefaultTemplate)
                    {
                        ClientListOP.SetDefaultTemplateClient(GlobalDataInstance.Instance.CurrentUser.UserId, TempClientList[index].ClientID);
                        break;
                    }
                }
            }
            catch
            {
                return false;
            }
            return true;
        }
        public void ResetFocus()
        {
            this.Focus();
        }

        public UserTemplate()
        {
            InitializeComponent();
        }

        private void BTNEdit_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Button tempBTN = (Button)sender;
                // The button's DataContext must stringify to a Guid; any other value throws and
                // the empty catch drops the click.
                string ClientID = tempBTN.DataContext.ToString();
                Guid clientid = new Guid(ClientID);
                // An empty Guid leaves the current client and view unchanged.
                if (clientid != Guid.Empty)
                {
                    GlobalDataInstance.Instance.CurrentClientID = clientid;
                    Dratezo.Entity.Client tempClient = ClientListOP.GetClient(clientid);

                    // Switches to the client information view after the selected client becomes current.
                    CFPCommands.OnViewChangedCommand.Execute(ViewNames.ClientInformation);
                }
            }
            catch
            { }
        }

        private void textBlock_Loaded(object sender, RoutedEventArgs e)
        {

            try
            {

                List<CboItem> DictionaryList = ComboBoxOP.GetComboBoxItems(typeof(CompanyType));
                TextBlock textBLock = (TextBlock)sender;
                if (textBLock != null)
                {
                    // Text arrives as a numeric code used as an index into the CompanyType items:
                    // text "2" with three or more items becomes the third item's name, while
                    // non-numeric or negative values throw and the text stays as is.
                    int index = Convert.ToInt32(textBLock.Text.Trim());
                    if (DictionaryList != null && DictionaryList.Count > index)
                    {
                        textBLock.Text = DictionaryList[index].ItemName;
                    }
                }
            }
            catch { }
        }

        private void RadioBTN_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                RadioButton temp = (RadioButton)sender;
                if (temp != null)
                {
                    // Checks the button whose Tag equals the ID of a row flagged default, so the
                    // stored default appears selected as rows load; setting IsChecked also raises
                    // RadioBTN_Checked.
                    for (int index = 0; index < TempClientList.Count; index++)
                    {
                        if (TempClientList[index].DefaultTemplate)
                        {
                            if (TempClientList[index].ClientID.ToString() == temp.Tag.ToString())
                            {
                                temp.IsChecked = true;
                            }
                        }
                    }
                }
            }
            catch
            { }
        }

        private void RadioBTN_Checked(object sender, RoutedEventArgs e)
        {
            try {
                RadioButton temp = (RadioButton)sender;
                if (temp != null)
                {
                    for (int index = 0; index < TempClientList.Count; index++)
                    {

                        // Only the row matching the Tag keeps the flag and the rest are cleared,
                        // so Save sees the current radio selection.
                        if (TempClientList[index].ClientID.ToString() == temp.Tag.ToString())
                        {
                            TempClientList[index].DefaultTemplate = true;
                        }
                        else
                        {
                            TempClientList[index].DefaultTemplate = false;
                        }
                    }
                }
            }
            catch
            { }
        }
    }
}
