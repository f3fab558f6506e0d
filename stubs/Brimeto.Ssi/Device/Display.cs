// Stand-in for the instrument SDK: the instrument's own display and buttons.
namespace Brimeto.Ssi.Interfaces.Display
{
    using System.Collections.Generic;
    using System.Drawing;

    /// <summary>Draws elements on the instrument's display and reports its buttons to a listener.</summary>
    public interface ISsiDisplayBeta : ISsiInterface
    {
        /// <summary>The instrument's own handling of its buttons, used when no program listens.</summary>
        IButtonListener DefaultButtonListener { get; }

        void SetButtonListener(IButtonListener listener);

        bool IsSupported(DisplayElementType elementType);

        T CreateDisplayElement<T>(DisplayElementType elementType) where T : class, IDisplayElement;

        /// <summary>Replaces what the display shows with the elements given.</summary>
        void UpdateDisplay(IEnumerable<IDisplayElement> elements);

        void ClearDisplay();

        bool GetIllumination();

        void SetIllumination(bool illuminated);
    }

    public enum DisplayElementType
    {
        Text,
        Bitmap,
    }

    public enum ButtonType
    {
        Up,
        Down,
        Enter,
        Escape,
    }

    public interface IButtonListener
    {
        void OnButtonDown(ButtonType type);

        void OnButtonUp(ButtonType type);

        void OnButtonLongPressed(ButtonType type);
    }

    /// <summary>A display position in pixels from the top left corner.</summary>
    public struct Point
    {
        public Point(int x, int y)
        {
            X = x;
            Y = y;
        }

        public int X { get; }

        public int Y { get; }
    }

    public interface IDisplayElement
    {
    }

    public interface IDisplayElementText : IDisplayElement
    {
        Point Start { get; set; }

        string Text { get; set; }
    }

    public interface IDisplayElementBitmap : IDisplayElement
    {
        Size MaxBitmapSize { get; }

        Bitmap Bitmap { get; set; }
    }
}
