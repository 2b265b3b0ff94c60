/*
 * Extends a single Eyeshot viewport with mouse selection. A left-button press outside the view
 * cube and toolbar starts a drag. Mouse moves classify the drag as a click pick, an enclosed box
 * or a crossing box from its horizontal direction. Release selects entities to match and raises
 * domain events. The drag state (buttonPressed, initialLocation, currentLocation, currPickState)
 * is written by the mouse handlers and read by DrawOverlay, which paints the translucent box
 * during the drag. When Selectable is false, each mouse handler just defers to the base class.
 */
namespace Falcon.Windows.Controls.Views.Controls
{
    using devDept.Eyeshot;
    using System.Windows.Forms;
    using System;
    using devDept.Geometry;

    public class SelectableViewportLayout : SingleViewportLayout
    {
        /// <summary>
        /// True from a qualifying press until release; it gates move tracking, release selection
        /// and overlay drawing.
        /// </summary>
        private bool buttonPressed;
        private System.Drawing.Point initialLocation;
        private System.Drawing.Point currentLocation;
        /// <summary>
        /// Starts as Pick on each press and is reclassified on every move while the button is held.
        /// </summary>
        private pickState currPickState { get; set; }
        private enum pickState { Pick, Enclosed, Crossing };
        protected override void OnMouseDown(MouseEventArgs e)
        {
            if (!Selectable)
            {
                base.OnMouseDown(e);
                return;
            }

            // A drag is only armed outside the view cube and toolbar, with the left button, and
            // when no other viewport action mode is active; the base handler still runs in every
            // case.
            if (!ViewCubeIcon.Contains(e.Location) && !ButtonsContains(e.Location))
            {
                if (e.Button == MouseButtons.Left && ActionMode == actionType.None)
                {
                    buttonPressed = true;
                    // Both points start at the press location, so a release without any move picks
                    // at the press point.
                    initialLocation = currentLocation = e.Location;
                    currPickState = pickState.Pick;
                }
            }

            base.OnMouseDown(e);
        }

        bool ButtonsContains(System.Drawing.Point location)
        {
            return ToolBar.Contains(location);
        }

        public bool Selectable { get; set; }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            if (!Selectable)
            {
                base.OnMouseMove(e);
                return;
            }


                if (buttonPressed)
                {
                    int i = e.Location.X - initialLocation.X;
                    // Only horizontal travel beyond 10 pixels picks the mode: dragging from x=100
                    // to x=115 gives i=15 and Enclosed if allowed; x=85 gives -15 and Crossing if
                    // allowed; anything within ±10, or a disallowed direction, stays Pick.
                    if (i > 10 && AllowEnclosed)
                        currPickState = pickState.Enclosed;
                    else if (i < -10 && AllowCrossing)
                        currPickState = pickState.Crossing;
                    else
                        currPickState = pickState.Pick;

                    currentLocation = e.Location;

                    // Repaints and swaps right away so the overlay box follows the cursor during
                    // the drag.
                    PaintBackBuffer();
                    SwapBuffers();
                }

            base.OnMouseMove(e);
        }

        public bool AllowEnclosed { get; set; }
        public bool AllowCrossing { get; set; }
        protected override void OnMouseUp(MouseEventArgs e)
        {
            if (!Selectable)
            {
                base.OnMouseUp(e);
                return;
            }

            if (buttonPressed)
            {
                buttonPressed = false;

                // Every release clears all current selections first, so each gesture replaces the
                // previous selection rather than adding to it.
                for (int i = 0; i < Entities.Count; i++)
                {
                    Entities[i].Selected = false;
                }

                int deltaX = currentLocation.X - initialLocation.X;
                int deltaY = currentLocation.Y - initialLocation.Y;

                var p1 = initialLocation;
                var p2 = currentLocation;
                // Sorts the corners so p1 is the top-left; the rectangles below are built from p1
                // with the absolute deltas as size.
                NormalizeBox(ref p1, ref p2);

                switch (currPickState)
                {
                    case pickState.Pick:
                        // Pick uses currentLocation, which is the last move position, or the press
                        // point if the mouse never moved.
                        int selectedEntity = this.GetEntityUnderMouseCursor(currentLocation);
                        Point3D apexPoint = null;

                        // apexPoint stays null unless this call sets it; a negative index is
                        // treated as no entity under the cursor.
                        this.FindClosestVertex(currentLocation, 1000, ref apexPoint);

                        // With no entity hit directly but a vertex found, every vertex of every
                        // entity is compared with apexPoint and the entity owning the nearest one
                        // is chosen; count tracks each entity's index in Entities.
                        if (selectedEntity < 0 && apexPoint != null)
                        {
                            var count = 0;
                            var distance = double.MaxValue;

                            foreach (var entity in Entities)
                            {
                                foreach (var vertex in entity.Vertices)
                                {
                                    if (apexPoint.DistanceTo(vertex) < distance)
                                    {
                                        selectedEntity = count;
                                        distance = apexPoint.DistanceTo(vertex);
                                    }
                                }

                                count++;
                            }
                        }

                        if (selectedEntity >= 0)
                        {
                            var target = Entities[selectedEntity];
                            target.Selected = true;
                            // apexPoint may be null here when the entity was hit directly and no
                            // vertex was found.
                            Core.Engine.DomainEvents.Raise(new Core.Events.EyeshotEntitySelected(target, apexPoint));
                        }

                        break;
                    case pickState.Crossing:

                        // A box with zero width or zero height selects nothing.
                        if (deltaX != 0 && deltaY != 0)
                        {
                            var indices = GetAllCrossingEntities(new System.Drawing.Rectangle(p1, new System.Drawing.Size(Math.Abs(deltaX), Math.Abs(deltaY))));

                            for (int i = 0; i < indices.Length; i++)
                                Entities[indices[i]].Selected = true;
                        }

                        break;
                    case pickState.Enclosed:
                        // Enclosed selections are also collected so a single event carries all
                        // selected entities; the event is raised only when at least one entity was
                        // selected.
                        if (deltaX != 0 && deltaY != 0)
                        {
                            var entityList = new System.Collections.Generic.List<devDept.Eyeshot.Entities.Entity>();
                            var indices2 = GetAllEnclosedEntities(new System.Drawing.Rectangle(p1, new System.Drawing.Size(Math.Abs(deltaX), Math.Abs(deltaY))));

                            for (int i = 0; i < indices2.Length; i++)
                            {
                                var entity = Entities[indices2[i]];
                                entityList.Add(entity);
                                entity.Selected = true;
                            }

                            if (entityList.Count > 0)
                            {
                                Core.Engine.DomainEvents.Raise(new Core.Events.EyeshotEntitiesSelected(entityList));
                            }
                        }

                        break;
                    default:
                        break;
                }

                // Invalidate redraws the viewport so the new selection state is shown and the
                // selection box disappears.
                Invalidate();
            }

            base.OnMouseUp(e);
        }

        protected override void DrawOverlay(DrawSceneParams myParams)
        {
            if (buttonPressed)
            {
                // Crossing is drawn dark blue with a dotted border, Enclosed dark red with a solid
                // border; Pick draws no box.
                if (currPickState == pickState.Crossing)
                    DrawSelectionBox(initialLocation, currentLocation, System.Drawing.Color.DarkBlue, true, true);
                else if (currPickState == pickState.Enclosed)
                    DrawSelectionBox(initialLocation, currentLocation, System.Drawing.Color.DarkRed, true, false);
            }

            base.DrawOverlay(myParams);
        }

        /// <summary>
        /// The empty override keeps the base shadow drawing from running.
        /// </summary>
        protected override void DrawShadow(float drawScale)
        {

        }

        private void DrawSelectionBox(System.Drawing.Point p1, System.Drawing.Point p2, System.Drawing.Color transparentColor, bool drawBorder, bool dottedBorder)
        {
            // Normalizes its own copies of the points, so the caller's corners are left unchanged.
            NormalizeBox(ref p1, ref p2);

            OpenGL.gl.Enable(OpenGL.gl.BLEND);

            // An alpha of 40 out of 255 makes the fill mostly transparent; blending is turned on
            // only for the fill.
            OpenGL.gl.Color4ub(transparentColor.R, transparentColor.G, transparentColor.B, 40);

            OpenGL.gl.Disable(OpenGL.gl.CULL_FACE);
            OpenGL.gl.PolygonMode(OpenGL.gl.FRONT, OpenGL.gl.FILL);
            OpenGL.gl.Begin(OpenGL.gl.POLYGON);
            // The fill is inset by one pixel at the top-left and drawn at z 0, while the border is
            // drawn at z 1 on the full corners.
            DrawBox(p1.X + 1, p1.Y + 1, p2.X, p2.Y, 0);
            OpenGL.gl.End();
            OpenGL.gl.Disable(OpenGL.gl.BLEND);

            if (drawBorder)
            {
                OpenGL.gl.Color3ub(transparentColor.R, transparentColor.G, transparentColor.B);

                if (dottedBorder)
                {
                    OpenGL.gl.LineStipple(1, 0x0F0F);
                    OpenGL.gl.Enable(OpenGL.gl.LINE_STIPPLE);
                }

                OpenGL.gl.Begin(OpenGL.gl.LINE_LOOP);
                DrawBox(p1.X, p1.Y, p2.X, p2.Y, 1);
                OpenGL.gl.End();

                // The stipple is switched off again so later lines are drawn solid.
                if (dottedBorder)
                    OpenGL.gl.Disable(OpenGL.gl.LINE_STIPPLE);
            }
        }

        protected void DrawBox(int firstX, int firstY, int secondX, int secondY, int zOffset)
        {
            // Window Y grows downward, so each Y is flipped against the control height: with
            // Height 600, y=100 becomes 500.
            OpenGL.gl.Vertex3i(firstX, Height - firstY, zOffset);
            OpenGL.gl.Vertex3i(secondX, Height - firstY, zOffset);
            OpenGL.gl.Vertex3i(secondX, Height - secondY, zOffset);
            OpenGL.gl.Vertex3i(firstX, Height - secondY, zOffset);
        }

        /// <summary>
        /// Reorders two corners into min and max: (50,80) and (20,30) become (20,30) and (50,80).
        /// </summary>
        internal static void NormalizeBox(ref System.Drawing.Point p1, ref System.Drawing.Point p2)
        {
            var xmin = Math.Min(p1.X, p2.X);
            var ymin = Math.Min(p1.Y, p2.Y);
            var xmax = Math.Max(p1.X, p2.X);
            var ymax = Math.Max(p1.Y, p2.Y);

            p1.X = xmin;
            p1.Y = ymin;
            p2.X = xmax;
            p2.Y = ymax;
        }
    }
}
