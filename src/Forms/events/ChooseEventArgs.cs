using System;

namespace JalvaTor.Grain.Forms.events
{
    /// <summary>
    /// The model chosen in a list or book.
    /// </summary>
    public class ChooseEventArgs<T> : EventArgs
    {
        public ChooseEventArgs(T model)
        {
            ChoosenModel = model;
        }

        public T ChoosenModel { get; private set; }
    }
}
