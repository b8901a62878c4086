namespace ElreVio.Visualization.Presenters
{
    /// <summary>
    /// Represents control of the property screen input control(textbox, monthcalendar, etc).
    /// </summary>
    public interface IPropertyValueEditorController
    {
        /// <summary>
        /// Uses to defined whether the binding to plc tag's task or try to enter constant instead.
        /// </summary>
        bool IsBindingToVariable { get; }

        /// <summary>
        /// Uses to defined whether the binding to plc tag's task or try to enter constant instead.
        /// </summary>
        bool IsBindingToConstant { get; }

        /// <summary>
        /// Contructs a string to express user constant value.
        /// </summary>
        string ConstantValueText { get; }

        /// <summary>
        /// Contructs a string to express user binding plc tag path.
        /// </summary>
        string VariableValueText { get; }

        /// <summary>
        /// Opens variable selection for the edited property.
        /// </summary>
        void OnSelectVariableDescriptor();

        /// <summary>
        /// Ends editing and applies the entered value.
        /// </summary>
        void EndEdit();
    }
}
