using System;
using JalvaTor.Framework.exception;
using JalvaTor.Grain.manager;
using JalvaTor.Grain.util.exception;

namespace JalvaTor.Grain.command
{
    /// <summary>
    /// Adds the title typed in the editor to the senders (type 0) or recipients (type 1). As with
    /// the other reference books, the outcome comes back as AppAddNewReferenceElement:
    /// reference_element_added, or reference_element_exists when that type has the title.
    /// </summary>
    public class InsertNewContragentCommand
    {
        private readonly string title;
        private readonly int type;

        public InsertNewContragentCommand(string title, int type)
        {
            this.title = title;
            this.type = type;
        }

        public void Execute()
        {
            if (string.IsNullOrEmpty(title))
            {
                throw new AppAddNewReferenceElement("reference_element_empty");
            }
            try
            {
                ContragentManager.Instance.InsertNew(title, (uint)type);
            }
            catch (AppException)
            {
                throw;
            }
            catch (Exception e)
            {
                throw new AppException("error_create_contragent", e);
            }
            throw new AppAddNewReferenceElement("reference_element_added");
        }
    }
}
