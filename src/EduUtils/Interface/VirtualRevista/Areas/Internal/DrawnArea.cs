namespace EduUtils.Interface.VirtualRevista.Areas.Internal
{
    /// <summary>
    /// An area drawn on one side of a virtual book spread.
    /// </summary>
    [System.Serializable]
    public class DrawnArea
    {
        public enum BookSide { Left, Right }

        public BookSide Side;
    }
}
