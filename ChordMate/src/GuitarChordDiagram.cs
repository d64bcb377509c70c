/*
 * Turns a GuitarChord into a WPF chord-diagram picture, and works as a one-way binding converter
 * that returns a Rectangle filled with a DrawingBrush. Reset derives sizes from the string spacing
 * and caches shared pieces: three fretboards, four note glyphs, a cross and barre arcs. It reads
 * Guitar, so Guitar must be set before Reset, Size or MinNumberOfFrets. MakeDiagram stacks the
 * fretboard, notes, crosses, barre and fret number in a frame where x runs along the neck and y
 * across the strings, then AddTransform swaps the axes so the strings stand vertical, mirrored
 * when LeftHanded. The titled overload wraps that drawing with centered title and label text and
 * records the total height in ExtendedHeight.
 */
using BrideMex;
using System;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;
using System.Windows.Shapes;

namespace ChordMate
{
    /// <summary>
    /// Declares the conversion as GuitarChord to Rectangle; ConvertBack throws, so only one-way
    /// bindings work.
    /// </summary>
    [ValueConversion(typeof(GuitarChord), typeof(Rectangle))]
    class GuitarChordDiagram : IValueConverter
    {
        /// <summary>
        /// String spacing in drawing units that corresponds to Size 100; Size is measured as a
        /// percentage of it.
        /// </summary>
        public const double RegularSize = 16.7;

        /// <summary>
        /// Lower bound on fret spaces drawn; the setter below never lets it fall under 4.
        /// </summary>
        int _minNumberOfFrets = 4;

        /// <summary>
        /// Set by Reset: the gap between fret lines is WidthToHeightRatio times the string spacing
        /// (19.6058 at Size 100), and the frame margin is 2.5 string spacings (41.75), used on both
        /// axes.
        /// </summary>
        double _fretSize;
        double _frameWidth;
        /// <summary>
        /// Extent across the strings in the drawing frame, margins included; after AddTransform
        /// swaps axes it is the on-screen width, which Width returns.
        /// </summary>
        double _height;
        /// <summary>
        /// Full vertical extent of the last diagram built by either MakeDiagram overload, returned
        /// by ExtendedHeight.
        /// </summary>
        double _extendedWidth;

        /// <summary>
        /// Fretboards prebuilt at MinNumberOfFrets for the three ChordKind values;
        /// AddChordFretboard reuses them when a chord fits.
        /// </summary>
        Drawing _chordFretboard;
        Drawing _openChordFretboard;
        Drawing _capoChordFretboard;

        /// <summary>
        /// Root or plain note glyphs, each filled for fretted strings and hollow for open strings.
        /// </summary>
        Drawing _rootNote;
        Drawing _rootNoteOpenString;
        Drawing _note;
        Drawing _noteOpenString;

        /// <summary>
        /// Mark drawn for strings that no note uses.
        /// </summary>
        Drawing _cross;

        Drawing[] _barre;

        /// <summary>
        /// The default number of frets is 4, which is good for a first position chord.
        /// However, when a capo is placed on the 1st fret, which is a valid way of playing a
        /// first position chord, it is not possible to play a first position C major chord.
        /// 
        /// Figure 1: C major chord starting at the 2nd fret
        ///     1---2---3---4-
        ///                   
        ///     o---o---o-----
        ///      \   \   \
        ///       X   X   o
        ///       
        ///       
        /// If these chords appear alongside a regular barre chord, the diagrams look unprofessional
        /// because the fret numbers don't line up in a column.
        /// 
        /// In this example it is ugly to draw the following two chords together:
        ///     1---2---3---4-        1-------2--------3----
        ///                                           
        ///     o---o---o-----        o--------------o-----
        ///      \   \   \            |      
        ///       X   X   o           |      X
        ///                            B major chord
        ///     C major chord  
        /// </summary>
        public int MinNumberOfFrets
        {
            get { return _minNumberOfFrets; }
            set
            {
                // Values under 4 are raised to 4 (2 becomes 4, 6 stays 6), and the caches are
                // rebuilt at once, so Guitar must already be assigned.
                _minNumberOfFrets = Math.Max(value, 4);
                Reset();
            }
        }

        //
        // Default constructor
        //
        public GuitarChordDiagram()
        {
            // Sets sizes and styling but does not call Reset, so the cached drawings stay null
            // until Reset runs with Guitar assigned.
            WidthToHeightRatio = 1.174;
            DistanceBetweenStrings = RegularSize;

            // Brushes and pens are read when drawings are built, so cached pieces keep the styling
            // from the last Reset; only fretboards built for chords longer than MinNumberOfFrets
            // pick up later changes.
            FretFill = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#111111"));
            FretStroke = new Pen();
            FretStroke.Thickness = 1.2;
            FretStroke.Brush = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#111111"));

            StringFill = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#222222"));
            StringStroke = new Pen();
            StringStroke.Thickness = 1.2;
            StringStroke.Brush = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#222222"));

            NeckFill = Brushes.Black;
            NeckStroke = new Pen();
            NeckStroke.Thickness = 3;
            NeckStroke.Brush = Brushes.Black;

            NoteFill = Brushes.Black;
            NoteStroke = new Pen();
            NoteStroke.Thickness = 1;
            NoteStroke.Brush = Brushes.Black;

            CrossFill = Brushes.Black;
            CrossStroke = new Pen();
            CrossStroke.Thickness = 1.4;
            CrossStroke.Brush = Brushes.Black;

            BarreFill = Brushes.Black;
            BarreStroke = new Pen();
            BarreStroke.Thickness = 2;
            BarreStroke.Brush = Brushes.Black;
        }

        /// <summary>
        /// Supplies NumberOfStrings, which sizes every measure across the strings, the barre table
        /// and the cross bookkeeping.
        /// </summary>
        public GuitarTemplate Guitar { get; set; }

        /// <summary>
        /// Fret gap divided by string gap; setting it alone does not rebuild the caches.
        /// </summary>
        public double WidthToHeightRatio { get; set; }

        /// <summary>
        /// Setting this directly skips Reset; the Size setter is the path that also rebuilds.
        /// </summary>
        public double DistanceBetweenStrings { get; set; }

        public double Size
        {
            // Spacing 8.35 reads as 50; setting 50 gives back 8.35 and rebuilds every cached
            // drawing.
            get { return DistanceBetweenStrings / RegularSize * 100; }
            set
            {
                DistanceBetweenStrings = (value / 100) * RegularSize;
                Reset();
            }
        }

        public void Reset()
        {
            // These dimensions must be set before the Make calls below, which all read FretSize
            // and FrameWidth.
            _fretSize = WidthToHeightRatio * DistanceBetweenStrings;
            _frameWidth = DistanceBetweenStrings * 2.5;
            // With six strings at Size 100 this is 2 × 41.75 + 5 × 16.7 = 167.
            _height = 2 * FrameHeight + (Guitar.NumberOfStrings - 1) * DistanceBetweenStrings;

            _chordFretboard = MakeChordFretboard(ChordKind.GenericChord, MinNumberOfFrets);
            _openChordFretboard = MakeChordFretboard(ChordKind.OpenChordWithNeck, MinNumberOfFrets);
            _capoChordFretboard = MakeChordFretboard(ChordKind.OpenChordWithCapo, MinNumberOfFrets);

            _rootNote = MakeNote(true, false);
            _rootNoteOpenString = MakeNote(true, true);
            _note = MakeNote(false, false);
            _noteOpenString = MakeNote(false, true);

            _cross = MakeCross();

            _barre = new Drawing[Guitar.NumberOfStrings];
            _barre[0] = null;
            // For six strings, entries 1 to 5 hold arcs over 2 to 6 strings.
            for (int I = 1; I < Guitar.NumberOfStrings; I++) { _barre[I] = MakeBarre(I + 1); }
        }

        private double FretSize { get { return _fretSize; } }
        private double FrameWidth { get { return _frameWidth; } }
        /// <summary>
        /// Margins are square, so the margin along the neck equals the one across the strings.
        /// </summary>
        private double FrameHeight { get { return FrameWidth; } }

        public double GetHeight(int chordNumberOfFrets)
        {
            if (chordNumberOfFrets < MinNumberOfFrets) { chordNumberOfFrets = MinNumberOfFrets; }

            // Two margins plus one gap more than the frets, since strings run one gap past the
            // last fret line; at Size 100, 4 frets or fewer give 83.5 + 5 × 19.6058 ≈ 181.53.
            return 2 * FrameWidth + (chordNumberOfFrets + 1) * FretSize;
        }

        public double Width { get { return _height; } }

        /// <summary>
        /// Meaningful only after a MakeDiagram call; the titled overload stores title, chord and
        /// label height here.
        /// </summary>
        public double ExtendedHeight { get { return _extendedWidth; } }

        int GetDiagramStartFret(GuitarChord chord)
        {
            int startFret = chord.StartFret;
            // The diagram starts one fret before StartFret unless StartFret is at or below the
            // capo, so the chord's first fret lands in the first fret space: StartFret 5 with no
            // capo gives 4, StartFret 2 on capo 2 stays 2, StartFret 0 stays 0.
            if (startFret - chord.CapoFret > 0) { startFret--; }

            return startFret;
        }

        /// <summary>
        /// OpenChordWithNeck draws a heavy nut line, OpenChordWithCapo a fret-weight line at the
        /// capo, GenericChord neither.
        /// </summary>
        private enum ChordKind { OpenChordWithNeck, OpenChordWithCapo, GenericChord };

        public Pen FretStroke { get; set; }
        public Brush FretFill { get; set; }
        public Pen StringStroke { get; set; }
        public Brush StringFill { get; set; }
        public Pen NeckStroke { get; set; }
        public Brush NeckFill { get; set; }
        public Pen NoteStroke { get; set; }
        public Brush NoteFill { get; set; }
        public Pen CrossStroke { get; set; }
        public Brush CrossFill { get; set; }
        public Pen BarreStroke { get; set; }
        public Brush BarreFill { get; set; }
        /// <summary>
        /// Read each time a diagram is built and not cached by Reset, so toggling it affects the
        /// next MakeDiagram without a Reset.
        /// </summary>
        public bool LeftHanded;

        Drawing ChordFretboard { get { return _chordFretboard; } }
        Drawing OpenChordFretboard { get { return _openChordFretboard; } }
        Drawing CapoChordFretboard { get { return _capoChordFretboard; } }

        Drawing RootNote { get { return _rootNote; } }
        Drawing RootNoteOpenString { get { return _rootNoteOpenString; } }
        Drawing Note { get { return _note; } }
        Drawing NoteOpenString { get { return _noteOpenString; } }

        Drawing Cross { get { return _cross; } }

        Drawing[] Barre { get { return _barre; } }

        private Drawing MakeNeck()
        {
            double height = (Guitar.NumberOfStrings - 1) * DistanceBetweenStrings;

            // Nut line at x = 0 spanning all strings, drawn with the heavier NeckStroke.
            Geometry geometry = new LineGeometry(new Point(0, 0), new Point(0, height));
            return new GeometryDrawing(NeckFill, NeckStroke, geometry);
        }

        private Drawing MakeCapo()
        {
            double height = (Guitar.NumberOfStrings - 1) * DistanceBetweenStrings;

            // Same line as the nut but drawn with the fret pen.
            Geometry geometry = new LineGeometry(new Point(0, 0), new Point(0, height));
            return new GeometryDrawing(FretFill, FretStroke, geometry);
        }

        private DrawingGroup MakeFrets(ChordKind chordKind, int numberOfFrets)
        {
            DrawingGroup frets = new DrawingGroup();

            switch (chordKind)
            {
                case ChordKind.OpenChordWithNeck: frets.Children.Add(MakeNeck()); break;
                case ChordKind.OpenChordWithCapo: frets.Children.Add(MakeCapo()); break;
            }

            double height = (Guitar.NumberOfStrings - 1) * DistanceBetweenStrings;

            // Open kinds start at 1 because the nut or capo line already occupies x = 0.
            int startFret = (chordKind == ChordKind.GenericChord) ? 0 : 1;

            // numberOfFrets is already one more than the chord's fret count, so 4 frets give lines
            // at 0 through 4 × FretSize.
            for (int I = startFret; I < numberOfFrets; I++)
            {
                double x = I * FretSize;
                Geometry geometry = new LineGeometry(new Point(x, 0), new Point(x, height));
                Drawing fret = new GeometryDrawing(FretFill, FretStroke, geometry);
                frets.Children.Add(fret);
            }

            return frets;
        }

        private DrawingGroup MakeStrings(ChordKind chordKind, int numberOfFrets)
        {

            // Strings run one gap past the last fret line drawn by MakeFrets.
            double width = numberOfFrets * FretSize;
            double offset = 0;

            switch (chordKind)
            {
                // Strings begin at the outer edge of the nut (-1.5) or capo line (-0.6), and for a
                // generic chord stick out FretSize/7 (about 2.8 at Size 100) before the first fret
                // line.
                case ChordKind.OpenChordWithNeck: offset = -NeckStroke.Thickness / 2; break;
                case ChordKind.OpenChordWithCapo: offset = -FretStroke.Thickness / 2; break;
                case ChordKind.GenericChord: offset = -FretSize / 7.0; break;
            }

            DrawingGroup strings = new DrawingGroup();
            for (int I = 0; I < Guitar.NumberOfStrings; I++)
            {
                double y = DistanceBetweenStrings * I;
                Geometry geometry = new LineGeometry(new Point(offset, y), new Point(width, y));
                Drawing guitarString = new GeometryDrawing(StringFill, StringStroke, geometry);
                strings.Children.Add(guitarString);
            }

            return strings;
        }

        private DrawingGroup MakeNote(bool isRoot, bool isOpenString)
        {
            DrawingGroup note = new DrawingGroup();

            double radius;
            if (isRoot)
            {
                // A root is a white ring with a smaller dot inside.
                radius = FretSize * 0.25;
                // White fill hides the string under the ring.
                Geometry outerGeometry = new EllipseGeometry(new Point(0, 0), radius, radius);
                Drawing outerCircle = new GeometryDrawing(Brushes.White, NoteStroke, outerGeometry);
                note.Children.Add(outerCircle);

                radius = FretSize * 0.15;
                // Smaller sizes shrink the inner dot further: at Size 50, 0.15 × 9.8029 ≈ 1.47 is
                // scaled by 0.85 × 9.8029 / 16.7 ≈ 0.499 to about 0.73.
                if (DistanceBetweenStrings < RegularSize) { radius *= 0.85 * FretSize / RegularSize; }
                Geometry innerGeometry = new EllipseGeometry(new Point(0, 0), radius, radius);
                // Open-string variants leave the fill null, so the dot is hollow.
                Drawing innerCircle = new GeometryDrawing(isOpenString ? null : NoteFill, NoteStroke, innerGeometry);
                note.Children.Add(innerCircle);
            }
            else
            {
                radius = FretSize * 0.2;
                Geometry geometry = new EllipseGeometry(new Point(0, 0), radius, radius);
                Drawing dot = new GeometryDrawing(isOpenString ? null : NoteFill, NoteStroke, geometry);
                note.Children.Add(dot);
            }

            return note;
        }

        private DrawingGroup MakeCross()
        {
            DrawingGroup cross = new DrawingGroup();

            // Half-length of each diagonal, so the cross spans 0.4 FretSize on each axis.
            double offset = FretSize * 0.2;

            Geometry g1 = new LineGeometry(new Point(-offset, -offset), new Point(offset, offset));
            Drawing d1 = new GeometryDrawing(CrossFill, CrossStroke, g1);
            cross.Children.Add(d1);

            g1 = new LineGeometry(new Point(-offset, +offset), new Point(offset, -offset));
            d1 = new GeometryDrawing(CrossFill, CrossStroke, g1);
            cross.Children.Add(d1);

            return cross;
        }

        private Drawing MakeBarre(int numberOfStrings)
        {
            var pathFigure = new PathFigure();
            pathFigure.StartPoint = new Point(0, 0);
            // Not filled, so BarreFill has no visible effect; only the stroke draws the arc.
            pathFigure.IsFilled = false;

            double height = (numberOfStrings - 1) * DistanceBetweenStrings;

            // The control point bows the curve toward the nut by 0.2 FretSize at the middle of the
            // span.
            var controlPoint = new Point(-FretSize * 0.2, height / 2);
            var endPoint = new Point(0, height);

            var firstArc = new QuadraticBezierSegment(controlPoint, endPoint, true);
            pathFigure.Segments.Add(firstArc);

            var pathGeometry = new PathGeometry();
            pathGeometry.Figures.Add(pathFigure);

            return new GeometryDrawing(BarreFill, BarreStroke, pathGeometry);
        }

        private Drawing MakeFretLabel(string label, Point origin)
        {
            var formattedText = new FormattedText(
                label,
                System.Globalization.CultureInfo.CurrentCulture,
                FlowDirection.LeftToRight,
                new Typeface("Times New Roman"),
                FretFontSize,
                Brushes.Black);

            // Text becomes geometry so it can be transformed with the rest of the diagram.
            Geometry geometry = formattedText.BuildGeometry(origin);

            DrawingGroup drawingGroup = new DrawingGroup();

            GeometryDrawing drawing = new GeometryDrawing(Brushes.Black, new Pen(Brushes.Black, 0.4), geometry);
            drawingGroup.Children.Add(drawing);

            TransformGroup transformGroup = new TransformGroup();
            // Mirrors the text within its own width so that, when AddTransform mirrors the string
            // axis, the two flips cancel and the number still reads left to right.
            if (LeftHanded)
            {
                transformGroup.Children.Add(new TranslateTransform(-formattedText.Width, 0));
                transformGroup.Children.Add(new ScaleTransform(-1, 1));
            }
            // Flip then a 90° turn transposes the axes, undoing the transpose AddTransform applies
            // later so the text ends up upright.
            transformGroup.Children.Add(new ScaleTransform(1, -1));
            transformGroup.Children.Add(new RotateTransform(90));

            // Work out the height of the letter and input it
            double horizontalTranslation = FretSize - formattedText.Height;

            // Work out the width of the letter and input it
            double verticalTranslation = -formattedText.Width - FretSize * 0.5;

            // After the transpose, the first offset moves along the neck and the second across the
            // strings: the text's box ends at the first fret line and sits half a gap outside
            // string 0.
            transformGroup.Children.Add(new TranslateTransform(horizontalTranslation, verticalTranslation));
            
            drawingGroup.Transform = transformGroup;
            return drawingGroup;
        }

        /// <summary>
        /// Fret numbers scale with string spacing (12.525 at Size 100); labels match, and titles
        /// are 1.5 times larger (18.7875).
        /// </summary>
        private double FretFontSize { get { return DistanceBetweenStrings * 0.75; } }
        private double LabelFontSize { get { return FretFontSize; } }
        private double TitleFontSize { get { return FretFontSize * 1.5; } }

        //
        // Create a Fretboard for a chord
        //
        private DrawingGroup MakeChordFretboard(ChordKind chordKind, int chordNumberOfFrets)
        {
            DrawingGroup chordFretboard = new DrawingGroup();
            // Clamped, then one extra fret is passed so MakeFrets draws the closing line and
            // MakeStrings the overhang.
            if (chordNumberOfFrets < MinNumberOfFrets) { chordNumberOfFrets = MinNumberOfFrets; }

            chordFretboard.Children.Add(MakeFrets(chordKind, chordNumberOfFrets + 1));
            chordFretboard.Children.Add(MakeStrings(chordKind, chordNumberOfFrets + 1));
            return chordFretboard;
        }

        //
        // Create a Fretboard diagram for the chord
        //
        public DrawingGroup MakeDiagram(GuitarChord chord)
        {
            // Recorded first so ExtendedHeight matches this chord even when no title is added.
            _extendedWidth = GetHeight(chord.NumberOfFrets);

            DrawingGroup chordDiagram = new DrawingGroup();
            // Children draw in order: notes and crosses over the fretboard, the barre over the
            // notes, the fret number last.
            AddChordFretboard(chordDiagram, chord);
            AddNotes(chordDiagram, chord);
            if (chord.HasBarre) { AddBarre(chordDiagram, chord); }
            // With no capo, StartFret 0 or 1 starts the diagram at 0 and gets no number, while
            // StartFret 5 starts at 4 and gets one; any capo also gets a number.
            if (chord.CapoFret > 0 || chord.CapoFret != GetDiagramStartFret(chord))
            {
                AddFretLabel(chordDiagram, chord);
            }

            // Applied last, so the whole group is transposed to portrait and offset by the
            // margins.
            AddTransform(chordDiagram, chord);

            return chordDiagram;
        }

        //
        // Create a Fretboard diagram for the chord with a title and a label
        //
        public DrawingGroup MakeDiagram(GuitarChord chord, string title, string label)
        {
            // At Size 100 the title band is 2 × 13.7775 + 18.7875 = 46.3425 and the label band 2 ×
            // 9.64425 + 12.525 = 31.8135.
            double blankLineHeight = FretFontSize * 1.1;
            double labelMargin = blankLineHeight * 0.7;

            // Null text becomes empty and is then not drawn, but its band still reserves space.
            if (title == null) { title = ""; }
            if (label == null) { label = ""; }

            Typeface typeface = new Typeface("Lucida Sans Unicode");
            FormattedText formattedTitle = new FormattedText(
                title,
                System.Globalization.CultureInfo.CurrentCulture,
                FlowDirection.LeftToRight,
                typeface,
                TitleFontSize,
                Brushes.Black);

            FormattedText formattedLabel = new FormattedText(
                label,
                System.Globalization.CultureInfo.CurrentCulture,
                FlowDirection.LeftToRight,
                typeface,
                LabelFontSize,
                Brushes.Black);

            // Built at the origin; the render bounds then give the ink box used for centering.
            Geometry geometryTitle = formattedTitle.BuildGeometry(new Point(0, 0));
            Geometry geometryLabel = formattedLabel.BuildGeometry(new Point(0, 0));
            Pen drawingPen = new Pen(Brushes.Black, 0.1);

            double stringsWidth = (Guitar.NumberOfStrings - 1) * DistanceBetweenStrings;
            int actualNumberOfFrets = Math.Max(chord.NumberOfFrets, MinNumberOfFrets);
            // Length along the neck as in GetHeight, without margins.
            double chordHeight = (actualNumberOfFrets + 1) * FretSize;
            Rect titleBounds = geometryTitle.GetRenderBounds(drawingPen);
            Rect labelBounds = geometryLabel.GetRenderBounds(drawingPen);

            double titleHeight = 2 * blankLineHeight + TitleFontSize;
            double labelHeight = 2 * labelMargin + LabelFontSize;

            if (title != "")
            {
                // Centers the text over the span from first to last string, cancelling any offset
                // of the ink box from the origin.
                double horizontalDisplacement = -titleBounds.Left + FrameWidth + (stringsWidth - titleBounds.Width) / 2;
                // The title sits a third of its spare band height below the top.
                double verticalDisplacement = -titleBounds.Top + (titleHeight - titleBounds.Height) / 3;
                TranslateTransform transform = new TranslateTransform(horizontalDisplacement, verticalDisplacement);
                geometryTitle.Transform = transform;
            }

            if (label != "")
            {
                double horizontalDisplacement = -labelBounds.Left + FrameWidth + (stringsWidth - labelBounds.Width) / 2;
                // The label goes under the title band and chord, its spare height split 1 to 1.5
                // above and below.
                double verticalDisplacement = titleHeight + chordHeight + (labelHeight - labelBounds.Height) / 2.5 - labelBounds.Top;
                TranslateTransform transform = new TranslateTransform(horizontalDisplacement, verticalDisplacement);
                geometryLabel.Transform = transform;
            }


            DrawingGroup chordDrawing = MakeDiagram(chord);
            // The cast holds because AddTransform assigns a TransformGroup; the shift moves the
            // chord below the title band, minus the FrameHeight already applied.
            var transformGroup = (TransformGroup)(chordDrawing.Transform);

            transformGroup.Children.Add(new TranslateTransform(0, (titleHeight - FrameHeight)));
            DrawingGroup finalDrawing = new DrawingGroup();

            if (title != "") { finalDrawing.Children.Add(new GeometryDrawing(Brushes.Black, drawingPen, geometryTitle)); }
            finalDrawing.Children.Add(chordDrawing);
            if (label != "") { finalDrawing.Children.Add(new GeometryDrawing(Brushes.Black, drawingPen, geometryLabel)); }

            // At Size 100 with up to 4 frets: 46.3425 + 98.029 + 31.8135 = 176.185, replacing the
            // value the inner MakeDiagram call stored.
            _extendedWidth = titleHeight + chordHeight + labelHeight;

            return finalDrawing;
        }

        private void AddChordFretboard(DrawingGroup diagram, GuitarChord chord)
        {
            ChordKind chordKind;
            // A start fret equal to the capo fret means an open chord: at fret 0 the bare nut,
            // otherwise the capo serves as nut.
            if (chord.CapoFret == chord.StartFret)
            {
                chordKind = (chord.StartFret == 0) ? ChordKind.OpenChordWithNeck : ChordKind.OpenChordWithCapo;
            }
            else
            {
                chordKind = ChordKind.GenericChord;
            }

            // Chords within MinNumberOfFrets share the cached drawing; longer ones get a fretboard
            // built just for them.
            if (chord.NumberOfFrets <= MinNumberOfFrets)
            {
                switch (chordKind)
                {
                    case ChordKind.OpenChordWithNeck: diagram.Children.Add(OpenChordFretboard); break;
                    case ChordKind.OpenChordWithCapo: diagram.Children.Add(CapoChordFretboard); break;
                    case ChordKind.GenericChord: diagram.Children.Add(ChordFretboard); break;
                }
            }
            else
            {
                diagram.Children.Add(MakeChordFretboard(chordKind, chord.NumberOfFrets));
            }
        }

        private void AddNotes(DrawingGroup diagram, GuitarChord chord)
        {
            // A fretted note sits a third of a gap before its fret line; open notes and crosses
            // sit half a gap before the first line.
            const double fretFactor = 1 - 2.0 / 3;
            const double stringFactor = 1.0 / 2;

            bool[] crossNeeded = new bool[Guitar.NumberOfStrings];
            // Every string starts out needing a cross; each note clears its string.
            for (int I = 0; I < crossNeeded.Length; I++) { crossNeeded[I] = true; }

            bool rootNoteFound = false;
            int diagramStartFret = GetDiagramStartFret(chord);
            for (int I = 0; I < chord.Notes.Length; I++)
            {
                var draw = new DrawingGroup();

                GuitarChordNote note = chord.Notes[I];
                int relativeFret = note.Fret - diagramStartFret;
                // Frets below the diagram start are clamped to 0 and drawn as open.
                if (relativeFret < 0) { relativeFret = 0; }

                // Only the first root note uses the root glyph; later roots draw as plain notes.
                if (!rootNoteFound && note.IsRoot)
                {
                    draw.Children.Add(relativeFret == 0 ? RootNoteOpenString : RootNote);
                    rootNoteFound = true;
                }
                else
                {
                    draw.Children.Add(relativeFret == 0 ? NoteOpenString : Note);
                }

                // At Size 100, relativeFret 1 gives 19.6058 − 6.5353 ≈ 13.07, and relativeFret 0
                // gives −9.80.
                double translateX = (relativeFret != 0 ? (relativeFret * FretSize - fretFactor * FretSize) : -stringFactor * FretSize);
                double translateY = note.GuitarString * DistanceBetweenStrings;
                draw.Transform = new TranslateTransform(translateX, translateY);

                diagram.Children.Add(draw);

                // GuitarString must be a string index from 0 to NumberOfStrings − 1.
                crossNeeded[note.GuitarString] = false;
            }

            for (int I = 0; I < crossNeeded.Length; I++)
            {
                if (crossNeeded[I])
                {
                    var draw = new DrawingGroup();
                    draw.Children.Add(Cross);
                    double translateX = -stringFactor * FretSize;
                    double translateY = I * DistanceBetweenStrings;
                    draw.Transform = new TranslateTransform(translateX, translateY);

                    diagram.Children.Add(draw);
                }
            }
        }

        private void AddBarre(DrawingGroup diagram, GuitarChord chord)
        {
            int diagramStartFret = GetDiagramStartFret(chord);
            int relativeFret = chord.BarreFret - diagramStartFret;

            var draw = new DrawingGroup();
            // The barre runs from BarreStartString to the last string: on six strings, start 0
            // picks the six-string arc at index 5, start 2 the four-string arc at index 3.
            draw.Children.Add(Barre[Guitar.NumberOfStrings - chord.BarreStartString - 1]);
            // The arc sits 0.6875 of a gap before the barre's fret line, nearer the previous line
            // than the note dots at one third.
            double translateX = (relativeFret * FretSize - 0.6875 * FretSize);
            double translateY = (chord.BarreStartString * DistanceBetweenStrings);
            draw.Transform = new TranslateTransform(translateX, translateY);

            diagram.Children.Add(draw);
        }

        private void AddFretLabel(DrawingGroup diagram, GuitarChord chord)
        {
            int fretLabel = chord.StartFret;
            // The number names the fret of the first fret space: StartFret 5 without capo shows 5,
            // StartFret 2 on capo 2 shows 3.
            if (fretLabel == chord.CapoFret) { fretLabel++; }

            diagram.Children.Add(MakeFretLabel(fretLabel.ToString(), new Point(0, 0)));
        }

        private void AddTransform(DrawingGroup diagram, GuitarChord chord)
        {
            double height = (Guitar.NumberOfStrings - 1) * DistanceBetweenStrings;

            TransformGroup group = new TransformGroup();
            // For left-handed diagrams the string axis is first mirrored within its span,
            // reversing string order.
            if (LeftHanded)
            {
                group.Children.Add(new TranslateTransform(0, -height));
                group.Children.Add(new ScaleTransform(1, -1));
            }
            // Flip, shift by the string span, turn 90° and shift back: together these map (x, y)
            // to (y, x), so the neck runs down the screen.
            group.Children.Add(new ScaleTransform(1, -1));
            group.Children.Add(new TranslateTransform(0, height));
            group.Children.Add(new RotateTransform(90));
            group.Children.Add(new TranslateTransform(height, 0));
            // Offsets by the margins on both axes.
            group.Children.Add(new TranslateTransform(FrameWidth, FrameHeight));

            diagram.Transform = group;
        }

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // A null chord yields no visual.
            if (value == null) { return null; }
            GuitarChord chord = value as GuitarChord;
            Rectangle rectangle = new Rectangle();
            rectangle.Width = Width;
            rectangle.Height = GetHeight(chord.NumberOfFrets);

            DrawingBrush drawingBrush;
            // Any other parameter is read as ChordDiagramData supplying the title and label.
            if (parameter == null)
            {
                drawingBrush = new DrawingBrush(MakeDiagram(chord));
            }
            else
            {
                ChordDiagramData data = parameter as ChordDiagramData;
                drawingBrush = new DrawingBrush(MakeDiagram(chord, data.Title, data.Label));
            }

            // An absolute viewbox the size of the rectangle with no stretch shows the drawing
            // unscaled.
            drawingBrush.Viewbox = new Rect(0, 0, rectangle.Width, rectangle.Height);
            drawingBrush.ViewboxUnits = BrushMappingMode.Absolute;
            drawingBrush.Stretch = Stretch.None;

            rectangle.Fill = drawingBrush;
            rectangle.HorizontalAlignment = HorizontalAlignment.Center;
            rectangle.VerticalAlignment = VerticalAlignment.Center;

            return rectangle;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Only one-way conversion is provided.
            throw new NotSupportedException();
        }
    }
}
