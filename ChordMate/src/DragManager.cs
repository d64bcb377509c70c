/*
 * Drags a saved rule set button and drops it elsewhere in the SavedRules list to reorder the
 * stored rule sets. Setting the DragEnabled attached property hooks the preview mouse handlers on
 * an element. A press records the start point, and a move past the system drag threshold prepares
 * the drag: it snapshots the button as an image, sets the data and effect, and turns the list into
 * a drop target with a hint line. DoDragDrop then blocks until the drop or cancel, after which
 * FinishDrag removes the hint, the handlers and the drag image. All state is static, so only one
 * drag is tracked at a time.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using System.Windows.Media;
using System.Windows.Shapes;

namespace ChordMate
{
    class DragManager
    {
        public static readonly DependencyProperty DragEnabledProperty 
            = DependencyProperty.RegisterAttached("DragEnabled", typeof(bool), typeof(DragManager),
                                                  new FrameworkPropertyMetadata(OnDragEnabledChanged));

        /// <summary>
        /// Chooses which preparation and cleanup PrepareDrag and FinishDrag run. SavedRuleSet is
        /// the only kind.
        /// </summary>
        public enum DragDropType
        {
            SavedRuleSet,
        }

        /// <summary>
        /// Data and DragDropKind are passed to DoDragDrop. The kind-specific preparation fills them
        /// before each drag.
        /// </summary>
        public static DataObject Data { get; set; }
        public static DragDropEffects DragDropKind = DragDropEffects.None;
        public static DragDropType DragDropID { get; set; }

        public static UIElement DragSource;

        static bool _isDragging = false;
        static bool _isDown = false;
        static ImageSource _dragImage;
        static DragAndDropAdorner _dragAdorner;
        static Point _startPoint;

        public static void SetDragEnabled(DependencyObject element, bool value)
        {
            element.SetValue(DragEnabledProperty, value);
        }

        public static bool GetDragEnabled(DependencyObject element)
        {
            return (bool)element.GetValue(DragEnabledProperty);
        }

        /// <summary>
        /// Only a change to true is acted on: the element becomes DragSource and gets the three
        /// preview mouse handlers.
        /// </summary>
        public static void OnDragEnabledChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
            if ((bool)args.NewValue)
            {
                DragSource = (UIElement)obj;
                DragSource.PreviewMouseLeftButtonDown += PreviewMouseLeftButtonDown;
                DragSource.PreviewMouseLeftButtonUp += PreviewMouseLeftButtonUp;
                DragSource.PreviewMouseMove += PreviewMouseMove;
            }
        }

        public static void DragOver(object sender, DragEventArgs e)
        {
            AdjustDragImagePosition(e);
        }

        /// <summary>
        /// Moves the drag image to the cursor, measured relative to DragSource. It needs
        /// _dragAdorner, which PrepareDrag creates.
        /// </summary>
        public static void AdjustDragImagePosition(DragEventArgs e)
        {
            Point p = e.GetPosition(DragSource);
            _dragAdorner.LeftOffset = p.X;
            _dragAdorner.TopOffset = p.Y;
        }

        /// <summary>
        /// Positions the adorner first and then adds it to the adorner layer of the main window's
        /// content, so it draws above the whole window.
        /// </summary>
        public static void ShowDragImage(DragEventArgs e)
        {
            AdjustDragImagePosition(e);

            var window = Application.Current.MainWindow;
            UIElement root = (UIElement)window.Content;
            AdornerLayer adornerLayer = AdornerLayer.GetAdornerLayer(root);
            adornerLayer.Add(_dragAdorner);
        }

        public static void HideDragImage()
        {
            var window = Application.Current.MainWindow;
            UIElement root = (UIElement)window.Content;
            AdornerLayer adornerLayer = AdornerLayer.GetAdornerLayer(root);
            adornerLayer.Remove(_dragAdorner);
        }

        /// <summary>
        /// Records where the press happened so that PreviewMouseMove can measure how far the mouse
        /// travels. It also clears _isDragging for the new gesture.
        /// </summary>
        private static void PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            DragSource = (UIElement)sender;
            _startPoint = e.GetPosition(DragSource);
            _isDown = true;
            _isDragging = false;
        }

        private static void PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            _isDown = false;
            _isDragging = false;
        }

        private static void PreviewMouseMove(object sender, MouseEventArgs e)
        {
            // Ignores moves while no button is held, and repeat moves once a drag has already
            // started.
            if (!_isDown || _isDragging)
                return;

            Point p = e.GetPosition(DragSource);
            // A drag starts only when the travel on either axis exceeds the system minimum. For
            // example, with a 4-unit minimum, a 5-unit horizontal move starts a drag but a 3-unit
            // wobble does not.
            if (Math.Abs(p.X - _startPoint.X) > SystemParameters.MinimumHorizontalDragDistance ||
                Math.Abs(p.Y - _startPoint.Y) > SystemParameters.MinimumVerticalDragDistance)
            {
                // PrepareDrag must run before DoDragDrop because it fills Data, DragDropKind and
                // the drag image. DoDragDrop blocks until the drop or cancel, so FinishDrag runs
                // only after the operation has ended.
                PrepareDrag();
                _isDragging = true;
                DragDrop.DoDragDrop(DragSource, Data, DragDropKind);
                FinishDrag();
                e.Handled = true;
            }
        }

        private static void PrepareDrag()
        {
            switch (DragDropID)
            {
                case DragDropType.SavedRuleSet:
                    PrepareSavedRuleSetDrag();
                    break;
            }

            // The adorner is built after the kind-specific step because that step is what sets
            // _dragImage.
            _dragAdorner = new DragAndDropAdorner(DragSource, _dragImage);
        }

        private static void FinishDrag()
        {
            switch (DragDropID)
            {
                case DragDropType.SavedRuleSet:
                    DropSavedRuleSetManager.FinishDrag();
                    break;
            }

            HideDragImage();
        }

        /// <summary>
        /// Casts assume DragSource is a Button whose DataContext is a NamedChordRuleSet. The
        /// dragged data is the rule set's name, and the effect is Move. The button is rendered at
        /// 96 DPI, one pixel per unit, into a bitmap 2 pixels larger than its size to form the drag
        /// image.
        /// </summary>
        private static void PrepareSavedRuleSetDrag()
        {
            Button dragSource = (Button)DragSource;

            double width = dragSource.RenderSize.Width;
            double height = dragSource.RenderSize.Height;

            Data = new DataObject(((NamedChordRuleSet)dragSource.DataContext).Name);
            DragDropKind = DragDropEffects.Move;

            RenderTargetBitmap r = new RenderTargetBitmap((int)(width + 2), (int)(height + 2), 96, 96,
                                                          PixelFormats.Pbgra32);
            r.Render(dragSource);

            _dragImage = r;

            DropSavedRuleSetManager.PrepareDropTarget();
        }
    }

    /// <summary>
    /// Makes the SavedRules list box a drop target only while a saved rule set drag is running.
    /// SavedRules and LeftPane must be assigned before any drag begins. _dropIndex is the gap where
    /// the item will land: 0 is before the first item, and Items.Count is after the last.
    /// </summary>
    class DropSavedRuleSetManager
    {
        public static ListBox SavedRules { get; set; }
        public static Panel LeftPane { get; set; }

        private static DragAndDropAdorner _hintAdorner;
        private static int _dropIndex = 0;

        public static void PrepareDropTarget()
        {
            AddEventHandlers();
            PrepareHintAdorner();
        }

        static void AddEventHandlers()
        {
            SavedRules.AllowDrop = true;
            SavedRules.DragEnter += DragEnter;
            SavedRules.DragLeave += DragLeave;
            SavedRules.Drop += Drop;
            SavedRules.DragOver += DragOver;
            // Both handlers are attached so that moving over the list shifts the hint line and
            // also the drag image.
            SavedRules.DragOver += DragManager.DragOver;
        }

        static void RemoveEventHandlers()
        {
            SavedRules.AllowDrop = false;
            SavedRules.DragEnter -= DragEnter;
            SavedRules.DragLeave -= DragLeave;
            SavedRules.Drop -= Drop;
            SavedRules.DragOver -= DragOver;
            SavedRules.DragOver -= DragManager.DragOver;
        }

        /// <summary>
        /// Builds a strip 8 units tall and as wide as the list. It has a line through the middle
        /// and a small filled triangle at each end pointing inward, and the drawing is painted onto
        /// a Rectangle through a VisualBrush.
        /// </summary>
        private static void PrepareHintAdorner()
        {
            double width = SavedRules.RenderSize.Width;
            double height = 8;

            Rectangle hintRectangle = new Rectangle();
            hintRectangle.Width = width;
            hintRectangle.Height = height;

            Path path = new Path();
            path.HorizontalAlignment = HorizontalAlignment.Center;
            path.VerticalAlignment = VerticalAlignment.Center;
            path.Stroke = Brushes.Black;
            path.Fill = Brushes.Black;
            path.StrokeThickness = 2;

            PathGeometry geometry = new PathGeometry();

            PathFigure left = new PathFigure();
            left.IsClosed = true;
            left.IsFilled = true;
            left.StartPoint = new Point(0, 0);
            left.Segments.Add(new LineSegment(new Point(0, height), true));
            left.Segments.Add(new LineSegment(new Point(4, 4), true));

            PathFigure right = new PathFigure();
            right.IsClosed = true;
            right.IsFilled = true;
            right.StartPoint = new Point(width, 0);
            right.Segments.Add(new LineSegment(new Point(width, height), true));
            right.Segments.Add(new LineSegment(new Point(width - 4, 4), true));

            geometry.Figures.Add(left);
            geometry.AddGeometry(new LineGeometry(new Point(0, 4), new Point(width, 4)));
            geometry.Figures.Add(right);

            path.Data = geometry;
            hintRectangle.Fill = new VisualBrush(path);

            _hintAdorner = new DragAndDropAdorner(SavedRules, hintRectangle);
        }

        static void DragEnter(object sender, DragEventArgs e)
        {
            ShowHintAdorner(e);
        }

        static void DragLeave(object sender, DragEventArgs e)
        {
            HideHintAdorner();
        }

        static void DragOver(object sender, DragEventArgs e)
        {
            AdjustHintPosition(e);
        }

        /// <summary>
        /// DragManager calls this after DoDragDrop returns, whether the item was dropped or the
        /// drag was cancelled. After it runs, the list accepts no drops until the next
        /// PrepareDropTarget.
        /// </summary>
        public static void FinishDrag()
        {
            HideHintAdorner();
            RemoveEventHandlers();
        }

        /// <summary>
        /// Reorders Settings.SavedRules, assuming it lines up with the list's Items. Dropping into
        /// the gap just before or just after the item itself changes nothing. When moving down, the
        /// insert goes at _dropIndex - 1 because removing the item shifts later ones up. For
        /// example, moving item 1 to gap 4 removes it and inserts it at 3, which lands it after the
        /// former item 3.
        /// </summary>
        static void Drop(object sender, DragEventArgs e)
        {
            int index = SavedRules.Items.IndexOf(((Button)DragManager.DragSource).DataContext);

            if (index == _dropIndex || index == _dropIndex - 1)
            {
                e.Handled = true;
                return;
            }

            if (index > _dropIndex)
            {
                var item = Properties.Settings.Default.SavedRules[index];
                Properties.Settings.Default.SavedRules.RemoveAt(index);
                Properties.Settings.Default.SavedRules.Insert(_dropIndex, item);
            }    
            else
            {
                var item = Properties.Settings.Default.SavedRules[index];
                Properties.Settings.Default.SavedRules.RemoveAt(index);
                Properties.Settings.Default.SavedRules.Insert(_dropIndex - 1, item);
            }

            SavedRules.Items.Refresh();
            e.Handled = true;
        }

        /// <summary>
        /// Scans the item containers from the top and picks the first one whose top edge lies
        /// within half its height of the cursor. With items 20 high at tops 0, 20 and 40, a cursor
        /// at y 27 picks gap 1 and draws the hint at 20. A cursor at y 55 matches none of them, so
        /// gap 3 is used and the hint goes at the bottom of the last item, 60.
        /// </summary>
        static void AdjustHintPosition(DragEventArgs e)
        {
            Point p = e.GetPosition(SavedRules);

            _dropIndex = 0;
            while (_dropIndex < SavedRules.Items.Count)
            {
                UIElement itemContainer = (UIElement)SavedRules.ItemContainerGenerator.ContainerFromIndex(_dropIndex);
                Point itemPoint = itemContainer.TranslatePoint(new Point(0, 0), SavedRules);
                
                if (Math.Abs(itemPoint.Y - p.Y) < itemContainer.RenderSize.Height / 2)
                {
                    _hintAdorner.TopOffset = itemPoint.Y;
                    break;
                }
                _dropIndex++;
            }

            if (_dropIndex == SavedRules.Items.Count)
            {
                UIElement itemContainer = (UIElement)SavedRules.ItemContainerGenerator.ContainerFromIndex(_dropIndex - 1);
                Point itemPoint = itemContainer.TranslatePoint(new Point(0, 0), SavedRules);
                _hintAdorner.TopOffset = itemPoint.Y + itemContainer.RenderSize.Height;
            }
        }

        /// <summary>
        /// Positions the hint before adding it so it doesn't flash at a stale offset. It goes on
        /// LeftPane's adorner layer, and HideHintAdorner removes it from that same layer.
        /// </summary>
        static void ShowHintAdorner(DragEventArgs e)
        {
            AdjustHintPosition(e);

            AdornerLayer adornerLayer = AdornerLayer.GetAdornerLayer(LeftPane);
            adornerLayer.Add(_hintAdorner);
        }

        static void HideHintAdorner()
        {
            AdornerLayer adornerLayer = AdornerLayer.GetAdornerLayer(LeftPane);
            adornerLayer.Remove(_hintAdorner);
        }
    }
}
