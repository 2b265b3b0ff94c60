using System;

namespace Falcon.Core.Entities.CAD
{
    /// <summary>
    /// Turns an entity into the highlighted copy shown while it is picked, and back into a plain
    /// entity. The layer is kept both ways.
    /// </summary>
    public static class SelectedObjectFactory
    {
        public static CADEntity CreateSelectedEntity(this CADEntity entity)
        {
            CADEntity selected;
            if (entity is CADDimension)
            {
                var dim = (CADDimension)entity;
                selected = new SelectedDimension(dim.Point1, dim.Point2, dim.PlanePoints, dim.OffsetPoint, dim.TextOverride, dim.TextSize);
            }
            else if (entity is CADLine)
            {
                var line = (CADLine)entity;
                selected = new SelectedLine(line.Point1, line.Point2);
            }
            else if (entity is CADArc)
            {
                var arc = (CADArc)entity;
                selected = new SelectedArc(arc.StartPoint, arc.MidPoint, arc.EndPoint);
            }
            else if (entity is CADCircle)
            {
                var circle = (CADCircle)entity;
                selected = new SelectedCircle(circle.Point1, circle.Point2, circle.Point3);
            }
            else if (entity is CADText)
            {
                var text = (CADText)entity;
                selected = new SelectedText(text.X, text.Y, text.Z)
                {
                    Text = text.Text,
                    Size = text.Size,
                    AnglesSet = text.AnglesSet,
                    HorizontalAngle = text.HorizontalAngle,
                    VerticalAngle = text.VerticalAngle,
                    Plane = text.Plane,
                    SetTextToPlane = text.SetTextToPlane
                };
            }
            else if (entity is CADPoint)
            {
                selected = new SelectedSnapPoint((CADPoint)entity);
            }
            else
            {
                throw new Exception(string.Format("Unable to select entity of type {0}", entity.GetType().Name));
            }

            selected.LayerId = entity.LayerId;
            return selected;
        }

        public static CADEntity CreateEntityFromSelected(this CADEntity selected)
        {
            CADEntity entity;
            if (selected is CADDimension)
            {
                var dim = (CADDimension)selected;
                entity = new CADDimension(dim.Point1, dim.Point2, dim.PlanePoints, dim.OffsetPoint, dim.TextOverride, dim.TextSize);
            }
            else if (selected is CADLine)
            {
                var line = (CADLine)selected;
                entity = new CADLine(line.Point1, line.Point2);
            }
            else if (selected is CADArc)
            {
                var arc = (CADArc)selected;
                entity = new CADArc(arc.StartPoint, arc.MidPoint, arc.EndPoint);
            }
            else if (selected is CADCircle)
            {
                var circle = (CADCircle)selected;
                entity = new CADCircle(circle.Point1, circle.Point2, circle.Point3);
            }
            else if (selected is CADText)
            {
                var text = (CADText)selected;
                entity = new CADText(text.X, text.Y, text.Z)
                {
                    Text = text.Text,
                    Size = text.Size,
                    AnglesSet = text.AnglesSet,
                    HorizontalAngle = text.HorizontalAngle,
                    VerticalAngle = text.VerticalAngle,
                    Plane = text.Plane,
                    SetTextToPlane = text.SetTextToPlane
                };
            }
            else if (selected is CADPoint)
            {
                var point = (CADPoint)selected;
                entity = new CADPoint(point.X, point.Y, point.Z);
            }
            else
            {
                throw new Exception(string.Format("Unable to convert selected entity of type {0}", selected.GetType().Name));
            }

            entity.LayerId = selected.LayerId;
            return entity;
        }
    }
}
