/*
 * Contract for a client-bound view that loads, saves with a completion callback, exports to PDF or
 * Excel, and cancels.
 */
using System;
using CFP.Infrastructure;

namespace CFP.Modules
{
    public interface IClientView
    {
        ViewNames ViewName { get; }
        bool IsModified { get; }
        void Load();
        bool Save(Action threadCompletedHandle);
        void ExportToPDF();
        void ExportToExcel();
        void ResetFocus();
        void Cancel();
        Guid CurrentClientID { get; set; }
    }
}
