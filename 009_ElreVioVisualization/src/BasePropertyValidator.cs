/*
 * Checks a proposed property value for a visualization element through a chain of validators,
 * where each link runs its own check and then passes the same value on to the next link. A chain
 * can be saved as a nested snapshot of type names and rebuilt from one, so the names of concrete
 * validators must stay in step with the factory switch. The concrete validators either check
 * coordinates and number ranges against the element's other properties or add up the total
 * character width of a text layout. Width checks go through ValidatorElementWidth, which rejects a
 * zero or too-wide result and can move the element's CoordinateX left so the element still fits.
 * Any failure is reported by throwing, which stops the chain.
 */
using System;
using ElreVio.Visualization.Elements.ElementProperties;
using ElreVio.Visualization.Enums;
using ElreVio.Visualization.Properties;
using Owen.ProgrammableRelay;

namespace ElreVio.Visualization;

[Serializable]
public abstract class BasePropertyValidator
{
    /// <summary>
    /// Next link in the chain, or null at the tail. Because it is readonly, a chain's order is
    /// fixed once it is built.
    /// </summary>
    private readonly BasePropertyValidator _next;

    protected BasePropertyValidator(BasePropertyValidator next)
    {
        _next = next;
    }

    /// <summary>
    /// Throws to reject newValue. Because the value is passed by ref, a link can replace it, and
    /// later links then see the replacement.
    /// </summary>
    protected abstract void CheckValue(ref object newValue, ControlElement parent);

    /// <summary>
    /// Rebuilds a chain by recursing through NextValidator until it reaches a null. Each TypeName
    /// must equal a concrete class name listed below, and any other name throws
    /// NotSupportedException.
    /// </summary>
    internal static BasePropertyValidator FromSnapshot(ValidatorSnapshot snapshot)
    {
        BasePropertyValidator GetNextValidator(ValidatorSnapshot nextSnapshot)
        {
            return nextSnapshot != null ? FromSnapshot(nextSnapshot) : null;
        }

        // This list must match GetType().Name of every subclass, or a snapshot that CreateSnapshot
        // wrote cannot be read back.
        return snapshot.TypeName switch
        {
            nameof(ValidatorBooleanTextAfter) => new ValidatorBooleanTextAfter(GetNextValidator(
                snapshot.NextValidator)),
            nameof(ValidatorBooleanTextBefore) => new ValidatorBooleanTextBefore(GetNextValidator(
                snapshot.NextValidator)),
            nameof(ValidatorBooleanTextFalse) => new ValidatorBooleanTextFalse(GetNextValidator(
                snapshot.NextValidator)),
            nameof(ValidatorBooleanTextTrue) => new ValidatorBooleanTextTrue(GetNextValidator(
                snapshot.NextValidator)),
            nameof(ValidatorCoordX) => new ValidatorCoordX(GetNextValidator(snapshot.NextValidator)),
            nameof(ValidatorCoordY) => new ValidatorCoordY(GetNextValidator(snapshot.NextValidator)),
            nameof(ValidatorDateTime) => new ValidatorDateTime(GetNextValidator(snapshot.NextValidator)),
            nameof(ValidatorDecimalPlaces) => new ValidatorDecimalPlaces(GetNextValidator(
                snapshot.NextValidator)),
            nameof(ValidatorDisplayText) => new ValidatorDisplayText(GetNextValidator(snapshot.NextValidator)),
            nameof(ValidatorElementWidth) => new ValidatorElementWidth(GetNextValidator(snapshot.NextValidator)),
            nameof(ValidatorIntFloatMaxValue) => new ValidatorIntFloatMaxValue(GetNextValidator(
                snapshot.NextValidator)),
            nameof(ValidatorIntFloatMinValue) => new ValidatorIntFloatMinValue(GetNextValidator(
                snapshot.NextValidator)),
            nameof(ValidatorIntFloatTextAfter) => new ValidatorIntFloatTextAfter(GetNextValidator(
                snapshot.NextValidator)),
            nameof(ValidatorIntFloatTextBefore) => new ValidatorIntFloatTextBefore(GetNextValidator(
                snapshot.NextValidator)),
            nameof(ValidatorIntFloatWidth) => new ValidatorIntFloatWidth(GetNextValidator(
                snapshot.NextValidator)),
            _ => throw new NotSupportedException()
        };
    }

    /// <summary>
    /// Records the chain head-first. For example, ElementWidth -&gt; CoordX becomes
    /// ("ValidatorElementWidth", ("ValidatorCoordX", null)).
    /// </summary>
    public ValidatorSnapshot CreateSnapshot()
    {
        return new ValidatorSnapshot(GetType().Name, _next?.CreateSnapshot());
    }

    /// <summary>
    /// Runs this link and then the rest of the chain in order. The first exception ends the whole
    /// check.
    /// </summary>
    internal void Check(ref object newValue, ControlElement parent)
    {
        CheckValue(ref newValue, parent);
        if (_next != null)
            _next.Check(ref newValue, parent);
    }
}

#region ValidatorsStrings

[Serializable]
internal sealed class ValidatorBooleanTextAfter : BasePropertyValidator
{
    public ValidatorBooleanTextAfter(BasePropertyValidator next) : base(next)
    {
    }

    /// <summary>
    /// The new TextAfter length is counted together with the element's current TextBefore and the
    /// longer of TextTrue and TextFalse, because only one of the two states is shown at a time.
    /// Lengths come from the string form of each stored property. newValue is left unchanged.
    /// </summary>
    protected override void CheckValue(ref object newValue, ControlElement parent)
    {
        // Only boolean input elements are accepted. Any other parent throws ArgumentException.
        if (!(parent is ElementBooleanInput elemBool))
            throw new ArgumentException(
                string.Format(Resources.TypeNotSupported, parent.GetType()));
        var textTrue = elemBool.GetProperty("TextTrue").ToString().Length;
        var textFalse = elemBool.GetProperty("TextFalse").ToString().Length;
        var textBefore = elemBool.GetProperty("TextBefore").ToString().Length;
        var textAfter = newValue.ToString().Length;
        // For example, before 2, after 1, true 2 and false 3 give 2 + 1 + 3 = 6 characters.
        object width = textBefore + textAfter + Math.Max(textFalse, textTrue);

        // Built with no next link, so only the width rule runs. That rule may still shift the
        // parent's CoordinateX as a side effect.
        var elementWizeValidator = new ValidatorElementWidth();
        elementWizeValidator.Check(ref width, parent);
    }
}

[Serializable]
internal sealed class ValidatorBooleanTextBefore : BasePropertyValidator
{
    public ValidatorBooleanTextBefore(BasePropertyValidator next) : base(next)
    {
    }

    /// <summary>
    /// This is the TextAfter rule with the roles swapped: newValue stands in for TextBefore and the
    /// stored TextAfter is used.
    /// </summary>
    protected override void CheckValue(ref object newValue, ControlElement parent)
    {
        if (!(parent is ElementBooleanInput elemBool))
            throw new ArgumentException(
                string.Format(Resources.TypeNotSupported, parent.GetType()));
        var textTrue = elemBool.GetProperty("TextTrue").ToString().Length;
        var textFalse = elemBool.GetProperty("TextFalse").ToString().Length;
        var textAfter = elemBool.GetProperty("TextAfter").ToString().Length;
        var textBefore = newValue.ToString().Length;
        object width = textBefore + textAfter + Math.Max(textFalse, textTrue);

        var elementWizeValidator = new ValidatorElementWidth();
        elementWizeValidator.Check(ref width, parent);
    }
}

[Serializable]
internal sealed class ValidatorBooleanTextFalse : BasePropertyValidator
{
    public ValidatorBooleanTextFalse(BasePropertyValidator next) : base(next)
    {
    }

    /// <summary>
    /// newValue stands in for TextFalse, so a longer false text only widens the element if it
    /// exceeds TextTrue.
    /// </summary>
    protected override void CheckValue(ref object newValue, ControlElement parent)
    {
        if (!(parent is ElementBooleanInput elemBool))
            throw new ArgumentException(
                string.Format(Resources.TypeNotSupported, parent.GetType()));
        var textTrue = elemBool.GetProperty("TextTrue").ToString().Length;
        var textFalse = newValue.ToString().Length;
        var textBefore = elemBool.GetProperty("TextBefore").ToString().Length;
        var textAfter = elemBool.GetProperty("TextAfter").ToString().Length;
        object width = textBefore + textAfter + Math.Max(textFalse, textTrue);

        var elementWizeValidator = new ValidatorElementWidth();
        elementWizeValidator.Check(ref width, parent);
    }
}

[Serializable]
internal sealed class ValidatorBooleanTextTrue : BasePropertyValidator
{
    public ValidatorBooleanTextTrue(BasePropertyValidator next) : base(next)
    {
    }

    /// <summary>
    /// newValue stands in for TextTrue and is compared with the stored TextFalse, and the longer
    /// one counts.
    /// </summary>
    protected override void CheckValue(ref object newValue, ControlElement parent)
    {
        if (!(parent is ElementBooleanInput elemBool))
            throw new ArgumentException(
                string.Format(Resources.TypeNotSupported, parent.GetType()));
        var textTrue = newValue.ToString().Length;
        var textFalse = elemBool.GetProperty("TextFalse").ToString().Length;
        var textBefore = elemBool.GetProperty("TextBefore").ToString().Length;
        var textAfter = elemBool.GetProperty("TextAfter").ToString().Length;
        object width = textBefore + textAfter + Math.Max(textFalse, textTrue);

        var elementWizeValidator = new ValidatorElementWidth();
        elementWizeValidator.Check(ref width, parent);
    }
}

#endregion

#region ValidatorsIntegers

[Serializable]
internal sealed class ValidatorCoordX : BasePropertyValidator
{
    public ValidatorCoordX(BasePropertyValidator next = null) : base(next)
    {
    }

    /// <summary>
    /// A value bound to a variable skips the check, since its position is not known at design time.
    /// </summary>
    protected override void CheckValue(ref object newValue, ControlElement parent)
    {
        if (newValue is IVariableDescriptor)
            return;
        var symbolsCount = parent.CountSymbols;
        // Convert.ToByte throws OverflowException for values outside 0..255 before the canvas
        // check is reached.
        var value = Convert.ToByte(newValue);
        var width = ((ScreenDrawingDocument)parent.Document).WidthDisplayUnits;
        // Both the start and the start plus the element's symbol count must fit. For example, with
        // display width 16 and 5 symbols, X 12 gives 17 > 16 and is rejected.
        if (value > width || symbolsCount + value > width)
            throw new ArgumentOutOfRangeException(Resources.String39, Resources.OutOfCanvas);
    }
}

[Serializable]
internal sealed class ValidatorCoordY : BasePropertyValidator
{
    public ValidatorCoordY(BasePropertyValidator next = null) : base(next)
    {
    }

    protected override void CheckValue(ref object newValue, ControlElement parent)
    {
        if (newValue is IVariableDescriptor)
            return;
        var height = ((ScreenDrawingDocument)parent.Document).HeightDisplayUnits;
        // Rows are zero-based, so with height 4 only 0..3 pass.
        if (Convert.ToByte(newValue) >= height)
            throw new ArgumentOutOfRangeException(Resources.String40, Resources.OutOfCanvas);
    }
}

[Serializable]
internal sealed class ValidatorDateTime : BasePropertyValidator
{
    public ValidatorDateTime(BasePropertyValidator next) : base(next)
    {
    }

    /// <summary>
    /// newValue is ignored. The width is measured from the date and time that the Variable property
    /// currently holds, formatted with its DisplayFormat, and the element is redrawn after the
    /// width check passes.
    /// </summary>
    protected override void CheckValue(ref object newValue, ControlElement parent)
    {
        var property = (PropertyDateTime)parent.GetProperty("Variable");

        var elementWidthValidator = new ValidatorElementWidth();
        object width = property.DateTime.ToString(property.DisplayFormat).Length;

        elementWidthValidator.Check(ref width, parent);
        parent.Refresh();
    }
}

[Serializable]
internal sealed class ValidatorDecimalPlaces : BasePropertyValidator
{
    public ValidatorDecimalPlaces(BasePropertyValidator next = null) : base(next)
    {
    }

    protected override void CheckValue(ref object newvalue, ControlElement parent)
    {
        var precision = (PropertyDecimalPlaces)parent.GetProperty("DecimalPlaces");
        // A match with this resource string switches the property to automatic mode and skips the
        // range check.
        if (Equals(Resources.String62, newvalue))
        {
            precision.Auto = true;
            return;
        }

        // Auto is cleared before the range check runs, so a value that is then rejected still
        // leaves Auto false.
        precision.Auto = false;
        var value = Convert.ToByte(newvalue);
        var signsCount =
            Convert.ToByte(((PropertyConstantValue)parent.GetProperty("SignsCount")).Value);

        // The subtraction is done in int, so SignsCount 5 allows 0..4, and SignsCount 0 rejects
        // every value.
        if (value > signsCount - 1)
            throw new ArgumentException(string.Format(Resources.DecPlacesError, 0, signsCount - 1));
    }
}

[Serializable]
internal sealed class ValidatorDisplayText : BasePropertyValidator
{
    public ValidatorDisplayText(BasePropertyValidator next = null) : base(next)
    {
    }

    protected override void CheckValue(ref object newValue, ControlElement parent)
    {
        if (!parent.Display.CanDrawText(newValue.ToString()))
            throw new ArgumentException(Resources.IllegalSymbols);
    }
}

[Serializable]
internal sealed class ValidatorElementWidth : BasePropertyValidator
{
    public ValidatorElementWidth(BasePropertyValidator next = null) : base(next)
    {
    }

    protected override void CheckValue(ref object elementLength, ControlElement parent)
    {
        // Convert.ToUInt32 throws OverflowException for a negative length.
        var width = Convert.ToUInt32(elementLength);
        var displayDescriptor = parent.Display.DisplayDescriptor;
        var coordinateX = parent.GetLocation().X;
        if (width == 0)
            throw new ArgumentException(Resources.String67);
        if (width > displayDescriptor.Width)
            throw new ArgumentException(Resources.OutOfCanvas);
        // Signed arithmetic: the shift fires only when width + X is above the display width. For
        // example, width 8, X 10 and display 16 give offset 2, so X becomes 8.
        var offset = (long)width - (long)displayDescriptor.Width + (long)coordinateX;
        if (offset <= 0)
            return;
        var property = parent.GetProperty("CoordinateX");
        var before = property.Value;
        // Because the width is never above the display width, the new X is always display width
        // minus element width, which is at least zero. The old value is recorded and a change
        // notification is raised.
        property.Value = coordinateX - offset;
        parent.RecordValue(property, before);
        parent.OnPropertyChanged(property.Name);
    }
}

[Serializable]
internal sealed class ValidatorIntFloatMaxValue : BasePropertyValidator
{
    public ValidatorIntFloatMaxValue(BasePropertyValidator next = null) : base(next)
    {
    }

    /// <summary>
    /// Checks a new MaxValue against the element's MinValue, using the rule for the bound variable
    /// type. Both properties are read before the parent type is tested, and a parent that is not an
    /// int/float input passes silently.
    /// </summary>
    protected override void CheckValue(ref object newValue, ControlElement parent)
    {
        var minValue = parent.GetProperty("MinValue");
        var variableType = (BindingVariableType)Convert.ToInt32(parent.GetProperty("VariableType").Value);
        if (!(parent is ElementIntFloatInput parentFloatInput))
            return;
        if (variableType == BindingVariableType.Integer)
        {
            var maxValue = parentFloatInput.GetIntegerMaximumValue();
            var minVal = Convert.ToUInt32(minValue.Value);
            // Text that is not a plain unsigned integer, such as "-1" or "abc", fails TryParse and
            // is rejected. The accepted range is from MinValue up to the element's integer
            // maximum.
            if (!uint.TryParse(newValue.ToString(), out var val) || val > maxValue || val < minVal)
                throw new ArgumentException(string.Format(Resources.String78, minVal, maxValue));
            return;
        }

        if (variableType == BindingVariableType.Float)
        {
            // In the float branch the value is compared only with MinValue.
            var val = Convert.ToSingle(newValue.ToString());
            var minVal = Convert.ToSingle(minValue.Value);
            if (val < minVal)
                throw new ArgumentOutOfRangeException();
            return;
        }

        // Any variable type other than Integer or Float throws NotSupportedException.
        throw new NotSupportedException(string.Format(Resources.TypeNotSupported, variableType));
    }
}

[Serializable]
internal sealed class ValidatorIntFloatMinValue : BasePropertyValidator
{
    public ValidatorIntFloatMinValue(BasePropertyValidator next = null) : base(next)
    {
    }

    /// <summary>
    /// Mirrors the MaxValue rule. The new MinValue must parse as an unsigned integer no greater
    /// than MaxValue, or, for Float, must be no greater than MaxValue.
    /// </summary>
    protected override void CheckValue(ref object newValue, ControlElement parent)
    {
        var maxValue = parent.GetProperty("MaxValue");
        var variableType = (BindingVariableType)Convert.ToInt32(parent.GetProperty("VariableType").Value);
        if (variableType == BindingVariableType.Integer)
        {
            var maxVal = Convert.ToUInt32(maxValue.Value);
            if (!uint.TryParse(newValue.ToString(), out var val) || val > maxVal)
                throw new ArgumentException(string.Format(Resources.String78, 0, maxVal));
            return;
        }

        if (variableType == BindingVariableType.Float)
        {
            var val = Convert.ToSingle(newValue.ToString());
            var maxVal = Convert.ToSingle(maxValue.Value);
            if (val > maxVal)
                throw new ArgumentOutOfRangeException();
            return;
        }

        throw new NotSupportedException(string.Format(Resources.TypeNotSupported, variableType));
    }
}

[Serializable]
internal sealed class ValidatorIntFloatTextAfter : BasePropertyValidator
{
    public ValidatorIntFloatTextAfter(BasePropertyValidator next) : base(next)
    {
    }

    protected override void CheckValue(ref object newValue, ControlElement parent)
    {
        if (!(parent is ElementIntFloatInput element))
            throw new ArgumentException(
                string.Format(Resources.TypeNotSupported, parent.GetType()));
        var variableType =
            Convert.ToByte(((PropertyConstantEnum<BindingVariableType>)element.GetProperty("VariableType")).Value);
        // A Float binding adds 2 characters to the width.
        var variableTypeSymbols = variableType == (byte)BindingVariableType.Float ? 2 : 0;
        var textAfter = newValue.ToString().Length;
        var textBefore = element.GetProperty("TextBefore").ToString().Length;
        var signsCountProperty = element.GetProperty("SignsCount");
        // For example, a Float with SignsCount 4, TextBefore length 2 and TextAfter length 1 gives
        // 1 + 2 + 4 + 2 = 9 characters.
        object width = textAfter + textBefore +
                       Convert.ToInt32(signsCountProperty.Value) + variableTypeSymbols;
        var elementWdth = new ValidatorElementWidth();
        elementWdth.Check(ref width, parent);
    }
}

[Serializable]
internal sealed class ValidatorIntFloatTextBefore : BasePropertyValidator
{
    public ValidatorIntFloatTextBefore(BasePropertyValidator next) : base(next)
    {
    }

    /// <summary>
    /// Same sum as the TextAfter rule, with newValue supplying TextBefore and the stored TextAfter
    /// property supplying the other length.
    /// </summary>
    protected override void CheckValue(ref object newValue, ControlElement parent)
    {
        if (!(parent is ElementIntFloatInput element))
            throw new ArgumentException(
                string.Format(Resources.TypeNotSupported, parent.GetType()));
        var variableType =
            Convert.ToByte(((PropertyConstantEnum<BindingVariableType>)element.GetProperty("VariableType")).Value);
        var variableTypeSymbols = variableType == (byte)BindingVariableType.Float ? 2 : 0;
        var textAfter = element.GetProperty("TextAfter").ToString().Length;
        var textBefore = newValue.ToString().Length;
        var signsCountProperty = element.GetProperty("SignsCount");
        object width = textBefore + textAfter +
                       Convert.ToInt32(signsCountProperty.Value) + variableTypeSymbols;
        var elementWdth = new ValidatorElementWidth();
        elementWdth.Check(ref width, parent);
    }
}

#endregion
