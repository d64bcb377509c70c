/*
 * Draws a semi-transparent copy of an image or rectangle in an element's adorner layer and moves
 * it so its center sits at a given point. Setting LeftOffset or TopOffset stores that point minus
 * half the copy's size and asks the AdornerLayer to update, which calls GetDesiredTransform to
 * translate the single child by those offsets.
 */
using System.Windows;
using System.Windows.Media;
using System.Windows.Documents;
using System.Windows.Shapes;

namespace ChordMate
{
    class DragAndDropAdorner : Adorner
    {
        private Rectangle _visualChild = null;
        private double _centerX;
        private double _centerY;

        public DragAndDropAdorner(UIElement owner, ImageSource image)
            : base(owner)
        {
            _visualChild = new Rectangle();
            _visualChild.Width = image.Width;
            _visualChild.Height = image.Height;
            _visualChild.Fill = new ImageBrush(image);
            _visualChild.Fill.Opacity = 0.7;
            _centerX = image.Width / 2;
            _centerY = image.Height / 2;
        }

        /// <summary>
        /// A VisualBrush paints the source rectangle itself, so later changes to it show up in the
        /// copy.
        /// </summary>
        public DragAndDropAdorner(UIElement owner, Rectangle rect)
            : base(owner)
        {
            _visualChild = new Rectangle();
            _visualChild.Width = rect.Width;
            _visualChild.Height = rect.Height;
            _visualChild.Fill = new VisualBrush(rect);
            _visualChild.Fill.Opacity = 0.7;
            _centerX = rect.Width / 2;
            _centerY = rect.Height / 2;
        }

        private double _leftOffset;
        public double LeftOffset
        {
            get { return _leftOffset; }
            set
            {
                // Centers the copy on the given point: with a width of 40, setting 100 stores 60,
                // which the getter then returns.
                _leftOffset = value - _centerX;
                UpdatePosition();
            }
        }

        private double _topOffset;
        public double TopOffset
        {
            get { return _topOffset; }
            set
            {
                _topOffset = value - _centerY;
                UpdatePosition();
            }
        }

        private void UpdatePosition()
        {
            // Parent is null until the adorner is added to a layer, and then no update is
            // requested.
            AdornerLayer adorner = (AdornerLayer)this.Parent;
            if (adorner != null)
            {
                adorner.Update(this.AdornedElement);
            }
        }

        protected override Visual GetVisualChild(int index)
        {
            return _visualChild;
        }

        protected override int VisualChildrenCount
        {
            get { return 1; }
        }

        protected override Size MeasureOverride(Size finalSize)
        {
            _visualChild.Measure(finalSize);
            return _visualChild.DesiredSize;
        }

        protected override Size ArrangeOverride(Size finalSize)
        {
            // Placed at the origin at its desired size; position comes only from the transform.
            _visualChild.Arrange(new Rect(_visualChild.DesiredSize));
            return finalSize;
        }

        /// <summary>
        /// Layer updates call this, adding the current offsets as a translation after the base
        /// transform.
        /// </summary>
        public override GeneralTransform GetDesiredTransform(GeneralTransform transform)
        {
            GeneralTransformGroup result = new GeneralTransformGroup();

            if (transform != null)
                result.Children.Add(base.GetDesiredTransform(transform));

            result.Children.Add(new TranslateTransform(LeftOffset, TopOffset));

            return result;
        }
    }
}
