/*
 * Holds a property name and a sort direction; toggle flips the direction in place, so repeated
 * calls alternate between ascending and descending.
 */
namespace JalvaTor.Framework.util
{
    /// <summary>
    /// A sort on one model property.
    /// </summary>
    public class SortField
    {
        private bool asc;

        public SortField(string name, bool asc)
        {
            Name = name;
            this.asc = asc;
        }

        public string Name { get; private set; }

        public bool isAsc()
        {
            return asc;
        }

        public void toggle()
        {
            asc = !asc;
        }
    }
}
