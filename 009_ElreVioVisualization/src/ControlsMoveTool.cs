/*
 * Moves the selected control elements one display unit per arrow key, as a group. Move checks
 * every element against the screen edge for that direction and moves none of them if any is
 * already there, so the group keeps its layout. Each element's position lives in its CoordinateX
 * or CoordinateY property. A plain number is incremented or decremented and the old value is
 * passed to RecordValue. A property bound to a variable descriptor is left alone, and the element
 * is shifted through its location instead.
 */
using System;
using System.Collections;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ElreVio.Visualization.Interfaces;
using ElreVio.Visualization.Properties;
using Nevron.Dom;
using Nevron.Diagram.WinForm;
using Owen.ProgrammableRelay;

namespace ElreVio.Visualization
{
    internal sealed class ControlsMoveTool : NTool
    {
        public const string ToolName = @"ControlsMoveTool";
        /// <summary>
        /// Имя инструмента.
        /// </summary>
        public override string Name
        {
            get => ToolName;
            // Assignments are ignored, so the name always stays ToolName.
            set { }
        }


        /// <summary>
        /// Supplies the screen size in display units, which serves as the right and bottom limits.
        /// </summary>
        readonly IUnitMeasurement _displayDescriptor;

        public ControlsMoveTool(IUnitMeasurement displayDescriptor)
        {
            _displayDescriptor = displayDescriptor;
        }

        /// <summary>
        /// Throws NoNullAllowedException on a null list, and does nothing for an empty list or for
        /// any key other than the four arrows.
        /// </summary>
        public void Move(NNodeList nodeList, Keys keyCode)
        {
            if(nodeList == null)
                throw new NoNullAllowedException(Resources.String72);

            if (nodeList.Count == 0)
                return;

            switch (keyCode)
            {
                case Keys.Left:
                    if (IsMoveLeftAllowed(nodeList))
                        MoveControlsLeft(nodeList);
                    break;

                case Keys.Right:
                    if (IsMoveRightAllowed(nodeList, xMax: _displayDescriptor.WidthDisplayUnits))
                        MoveControlsRight(nodeList);
                    break;

                case Keys.Up:
                    if (IsMoveUpAllowed(nodeList))
                        MoveControlsUp(nodeList);
                    break;

                case Keys.Down:
                    // The bottom limit is the last row index: with a height of 4 rows the lowest
                    // allowed Y is 3, so an element on row 3 cannot move down.
                    if (IsMoveDownAllowed(nodeList, yMax: _displayDescriptor.HeightDisplayUnits - 1))
                        MoveControlsDown(nodeList);
                    break;
            }
        }
        

        #region Static methods

        private static void MoveControlsDown(IEnumerable nodeList)
        {
            // Every node must be a ControlElement, otherwise the foreach cast throws
            // InvalidCastException.
            foreach (ControlElement node in nodeList)
            {
                BasePropertyElement property = node.GetProperty("CoordinateY");
                if (property.Value is IVariableDescriptor)
                {
                    MoveControl(node, 0, 1);
                }
                else
                {
                    // Convert.ToInt32 turns the stored boxed value into an int, while before keeps
                    // the original object so RecordValue gets the unchanged value.
                    int y = Convert.ToInt32(property.Value);
                    ++y;
                    var before = property.Value;
                    property.Value = y;
                    node.RecordValue(property, before);
                }
            }
        }

        private static void MoveControlsUp(IEnumerable nodeList)
        {
            foreach (ControlElement node in nodeList)
            {
                BasePropertyElement property = node.GetProperty("CoordinateY");
                if (property.Value is IVariableDescriptor)
                {
                    MoveControl(node, 0, -1);
                }
                else
                {
                    int y = Convert.ToInt32(property.Value);
                    y--;
                    var before = property.Value;
                    property.Value = y;
                    node.RecordValue(property, before);
                }
            }
        }

        private static void MoveControlsRight(IEnumerable nodeList)
        {
            foreach (ControlElement node in nodeList)
            {
                BasePropertyElement property = node.GetProperty("CoordinateX");
                if (property.Value is IVariableDescriptor)
                {
                    MoveControl(node, 1, 0);
                }
                else
                {
                    int x = Convert.ToInt32(property.Value);
                    x++;
                    var before = property.Value;
                    property.Value = x;
                    node.RecordValue(property, before);
                }
            }
        }

        private static void MoveControlsLeft(IEnumerable nodeList)
        {
            foreach (ControlElement node in nodeList)
            {
                BasePropertyElement property = node.GetProperty("CoordinateX");
                if (property.Value is IVariableDescriptor)
                {
                    MoveControl(node, -1, 0);
                }
                else
                {
                    int x = Convert.ToInt32(property.Value);
                    x--;
                    var before = property.Value;
                    property.Value = x;
                    node.RecordValue(property, before);
                }
            }
        }

        /// <summary>
        /// Reads the element's location, adds the deltas and sets the result, so one call moves the
        /// element by exactly one unit along one axis.
        /// </summary>
        private static void MoveControl(ControlElement control, int deltaX, int deltaY)
        {
            Point location = control.GetLocation();
            int newY = location.Y + deltaY;
            int newX = location.X + deltaX;
            control.SetLocation(newX, newY);
        }

        #region Верификация координат

        private static bool IsMoveUpAllowed(IEnumerable nodeList)
        {
            // Up is blocked as soon as any element is already on row 0.
            return nodeList.Cast<ControlElement>().All(control => control.GetLocation().Y != 0);
        }

        private static bool IsMoveDownAllowed(IEnumerable nodeList, int yMax)
        {
            return nodeList.Cast<ControlElement>().All(control => control.GetLocation().Y != yMax);
        }

        private static bool IsMoveLeftAllowed(IEnumerable nodeList)
        {
            return nodeList.Cast<ControlElement>().All(control => control.GetLocation().X != 0);
        }

        /// <summary>
        /// The right edge counts the element's width in symbols. With WidthDisplayUnits 16, an
        /// element at X 12 with 4 symbols ends at 16 and is blocked, while one at X 11 may still
        /// move.
        /// </summary>
        private static bool IsMoveRightAllowed(IEnumerable nodeList, int xMax)
        {
            return nodeList.Cast<ControlElement>().All(control => (control.GetLocation().X + control.CountSymbols) != xMax);
        }
        #endregion
        #endregion
    }
}
