using EduUtils.Common;

namespace EduUtils.Visual
{
    /// <summary>
    /// A row of digit sequences; index 0 is the units digit where it holds digits.
    /// </summary>
    [System.Serializable]
    public class MultiDimensionalSpriteArray : MultiDimensionalArray<ObjectSequence>
    {
        public MultiDimensionalSpriteArray(int size) : base(size)
        {
        }

        public ObjectSequence this[int index]
        {
            get { return row[index]; }
        }
    }
}
