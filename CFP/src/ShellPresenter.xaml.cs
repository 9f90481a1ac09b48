/*
 * Holds the dialog view passed to its constructor and exposes it through a View property that only
 * this class can set.
 */
using System.Windows;
using VeldeDex.UI.Controls;
using System.Windows.Controls;
using CFP.Infrastructure;
using Unity;
using Microsoft.Practices.Composite.Modularity;
using Microsoft.Practices.Composite.Regions;
using Microsoft.Practices.Composite.Presentation.Regions;
using CFP.Modules.Clients;

namespace CFP
{
    public class ShellPresenter
    {
        public ShellPresenter(IDialogCtrl view)
        {
            this.View = view;
        }
        public IDialogCtrl View { get; private set; }
    }
}
