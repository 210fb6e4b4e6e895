using System;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Media;

namespace AlteRix.Wpf.Block.Core.Controls
{
    /// <summary>
    /// OperationBlockBorder
    /// </summary>
    public class OperationBlockBorder : BlockDecorator
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double _minwidth = 100;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double _minheight = 30;

        public OperationBlockBorder()
        {
            
        }

        /// <summary>
        /// Minimum Width
        /// </summary>
        public double Minwidth
        {
            get { return _minwidth; }
            set { _minwidth = value; }
        }

        /// <summary>
        /// Minimum Height
        /// </summary>
        public double Minheight
        {
            get { return _minheight; }
            set { _minheight = value; }
        }

        /// <summary>
        /// 测量大小
        /// Measure Size
        /// </summary>
        /// <param name="constraint">约束大小/constraint size</param>
        /// <returns></returns>
        protected override Size MeasureOverride(Size constraint)
        {
            Thickness padding = this.Padding;
            Size contentSize = new Size();

            if (Child != null)
            {
                Child.Measure(constraint);

                // The minimum wins over the content. With padding 5 on all sides and a 60x20
                // child, the width is max(100, 70) = 100 and the height is max(30, 30) = 30.
                contentSize.Width = Math.Max(this.Minwidth, Child.DesiredSize.Width + padding.Left + padding.Right);
                contentSize.Height = Math.Max(this.Minheight, Child.DesiredSize.Height + padding.Top + padding.Bottom);
            }
            else
            {
                // Without a child the block still takes its minimum size, so an empty block stays
                // visible.
                contentSize.Width = this.Minwidth;
                contentSize.Height = this.Minheight;
            }

            //标记当前元素需要重绘,wpf会在UI线程中安排重绘
            //Mark the current element that needs to be redrawn and wpf will rearrange the redraw in the UI thread
            InvalidateVisual();
            return contentSize;
        }
        /// <summary>
        /// 排列子元素
        /// Arrange child elements
        /// </summary>
        /// <param name="arrangeSize">排版布局大小/ Layout size</param>
        /// <returns></returns>
        protected override Size ArrangeOverride(Size arrangeSize)
        {
            Thickness padding = this.Padding;

            if (Child != null)
            {
                // The child starts at the padding offset and gets at least the minimum size less
                // the padding, so it fills the inner area of a block that is kept at its minimum
                // size.
                Child.Arrange(new Rect(new Point(padding.Left, padding.Top),
                    new Size(Math.Max(Minwidth - padding.Left - padding.Right, Child.DesiredSize.Width),
                                     Math.Max(Minheight - padding.Top - padding.Bottom, Child.DesiredSize.Height))));
            }

            // The block takes all the space it is given, whatever the child's size.
            return arrangeSize;
        }

        /// <summary>
        /// 绘制上下文
        /// drawing context
        /// </summary>
        /// <param name="drawingContext"></param>
        protected override void OnRender(DrawingContext drawingContext)
        {
            //填充内间距
            //Filling inner spacing
            Thickness padding = this.Padding;

            Pen pen = new Pen();
            pen.Brush = this.BorderBrush;
            // Only the left border thickness sets the outline width, so one uniform stroke is
            // drawn all round.
            pen.Thickness = this.BorderThickness.Left;


            // The outline's size comes from the minimum values and the child's desired size plus
            // the padding, as in MeasureOverride, not from the arranged size.
            Geometry borderGeometry = CreateBorderGeometry(Math.Max(Minwidth, (Child == null ? 0 : Child.DesiredSize.Width) + padding.Left + padding.Right),
                                                           Math.Max(Minheight, (Child == null ? 0 : Child.DesiredSize.Height) + padding.Top + padding.Bottom));

            Brush fillBrush = this.CreateFillBrush();

            drawingContext.PushGuidelineSet(new GuidelineSet());
            drawingContext.DrawGeometry(fillBrush, pen, borderGeometry);
        }

        /// <summary>
        /// Builds a closed hexagon whose left and right ends come to a point at mid-height, each
        /// point set in by h / 2 + 1 from the ends. For w = 100, h = 30 the corners run (0,15),
        /// (16,0), (84,0), (100,15), (84,30), (16,30). The top and bottom edges only run left to
        /// right while w &gt; h + 2.
        /// </summary>
        private Geometry CreateBorderGeometry(double w, double h)
        {
            PathFigure pathFigure = new PathFigure();
            pathFigure.IsClosed = true;
            // The figure is closed, so the last edge runs from (h / 2 + 1, h) back to this start
            // point and needs no segment of its own.
            pathFigure.StartPoint = new Point(0, h / 2);

            LineSegment line = new LineSegment()
            {
                Point = new Point(h / 2 + 1, 0)
            };

            pathFigure.Segments.Add(line);

            LineSegment line1 = new LineSegment()
            {
                Point = new Point(w - h / 2 - 1, 0)
            };

            pathFigure.Segments.Add(line1);

            LineSegment line2 = new LineSegment()
            {
                Point = new Point(w, h / 2)
            };

            pathFigure.Segments.Add(line2);

            LineSegment line3 = new LineSegment()
            {
                Point = new Point(w - h / 2 - 1, h)
            };

            pathFigure.Segments.Add(line3);

            LineSegment line4 = new LineSegment()
            {
                Point = new Point(h / 2 + 1, h)
            };

            pathFigure.Segments.Add(line4);

            PathGeometry geo = new PathGeometry();

            geo.Figures.Add(pathFigure);

            return geo;
        }
    }
}
