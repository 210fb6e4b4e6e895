using System;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace AlteRix.Wpf.Block.Core.Controls
{
    public class VariableBlockBorder : BlockDecorator
    {
#if MSTest
        public 
#else
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
#endif
        double _minwidth = 64;
#if MSTest
        public 
#else
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
#endif
        double _minheight = 28;

        public VariableBlockBorder()
        {

        }
        public double Minwidth
        {
            get { return _minwidth; }
            set { _minwidth = value; }
        }
        public double Minheight
        {
            get { return _minheight; }
            set { _minheight = value; }
        }
        protected override Size MeasureOverride(Size constraint)
        {
            var padding = this.Padding;
            var desiredSize = new Size();
            if (this.Child != null)
            {
                this.Child.Measure(constraint);
                desiredSize.Width = Math.Max(Minwidth, this.Child.DesiredSize.Width + padding.Left + padding.Right);
                desiredSize.Height = Math.Max(Minheight, this.Child.DesiredSize.Height + padding.Top + padding.Bottom);
            }
            else
            {
                desiredSize.Width = Minwidth;
                desiredSize.Height = Minheight;
            }
            InvalidateVisual();
            return desiredSize;
        }
        protected override Size ArrangeOverride(Size arrangeSize)
        {
            var padding = this.Padding;
            if (this.Child != null)
            {
                this.Child.Arrange(new Rect(
                    new Point(padding.Left, padding.Top),
                    new Size(
                        Math.Max(Minwidth - padding.Left - padding.Right, this.Child.DesiredSize.Width),
                        Math.Max(Minheight - padding.Top - padding.Bottom, this.Child.DesiredSize.Height))));
            }
            return arrangeSize;
        }
        protected override void OnRender(DrawingContext drawingContext)
        {
            var padding = this.Padding;
            var pen = new Pen();
            pen.Brush = this.BorderBrush;
            pen.Thickness = this.BorderThickness.Left;

            var width = Math.Max(this.Minwidth, (this.Child?.DesiredSize.Width ?? 0) + padding.Left + padding.Right);
            var height = Math.Max(this.Minheight, (this.Child?.DesiredSize.Height ?? 0) + padding.Top + padding.Bottom);

            var geometry = CreateGeometry(width, height);
            var brush = CreateFillBrush();
            drawingContext.PushGuidelineSet(new GuidelineSet());
            drawingContext.DrawGeometry(brush, pen, geometry);
        }
        private Geometry CreateGeometry(double width, double height)
        {
            var path = new PathFigure();
            path.IsClosed = true;
            path.StartPoint = new Point(height / 2, 0);
            var line1 = new LineSegment() { Point = new Point(width - height / 2, 0) };
            path.Segments.Add(line1);

            var arc1 = new ArcSegment() { Size = new Size(height / 2, height / 2), SweepDirection = SweepDirection.Clockwise, Point = new Point(width - height / 2, height) };
            path.Segments.Add(arc1);

            var line2 = new LineSegment() { Point = new Point(height / 2, height) };
            path.Segments.Add(line2);

            var arc2 = new ArcSegment() { Size = new Size(height / 2, height / 2), SweepDirection = SweepDirection.Clockwise, Point = new Point(height / 2, 0) };
            path.Segments.Add(arc2);

            var geometry = new PathGeometry();

            geometry.Figures.Add(path);
            return geometry;
        }
    }
}
