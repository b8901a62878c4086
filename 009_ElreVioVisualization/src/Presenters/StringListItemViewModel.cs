/*
 * View model for one entry of a string list. Value can be edited, while Number and Size are
 * read-only in the grid. Setting Value checks that the display can draw the text, stores it and
 * then sets Size. That routes the new length through the length validator. Size has no storage of
 * its own: its getter always returns the current text's length.
 */
using Owen.ExternalInterfaces;
using System;
using System.ComponentModel;
using ElreVio.Visualization.Properties;
using Nevron.Dom;
using MVP;

namespace ElreVio.Visualization.Presenters;
sealed class StringListItemViewModel : BaseViewModelWithValidation
{
    readonly int _maxLength;
    readonly DisplayBaseRendering _displayRendering;

    ushort _number;
    string _value;

    [ReadOnly(true)]
    [MyDisplayName(nameof(Resources.String91))]
    public ushort Number
    {
        get => _number;
        set => _number = value;
    }

    [MyDisplayName(nameof(Resources.String53))]
    public string Value
    {
        get => _value;
        set
        {
            // Assigning the same text, compared with the current culture, does nothing: no
            // validation and no notification.
            if (string.Equals(_value, value, StringComparison.CurrentCulture))
                return;
            
            // Null is treated as an empty string, so the stored value is never null once it has
            // been set.
            var v = value ?? string.Empty;
            ValidateWithResult(v, nameof(Value));

            _value = v;
            // The assigned number is only validated and announced, never stored. Example: with
            // maxLength 8, setting Value to a 10-character text makes ValidateSize receive 10 > 8
            // and return the String71 failure.
            Size = v.Length;

            OnPropertyChanged(nameof(Value));
        }
    }

    [ReadOnly(true)]
    [MyDisplayName(nameof(Resources.String70))]
    public int Size 
    { 
        get => _value?.Length ?? 0;
        set
        {
            ValidateWithResult(value, nameof(Size));
            OnPropertyChanged(nameof(Size));
        }
    }

    
    public StringListItemViewModel(int maxLength, DisplayBaseRendering displayRendering)
    {
        _maxLength = maxLength;
        _displayRendering = displayRendering;

        AddValidator(nameof(Size), ValidateSize);
        AddValidator(nameof(Value), ValidateValue);
    }

    /// <summary>
    /// Uses EmptyDisplayRendering.Instance when no display rendering is supplied.
    /// </summary>
    public StringListItemViewModel(int maxLength) 
        : this(maxLength, EmptyDisplayRendering.Instance)
    { }

    ValidationResult ValidateValue(object o)
    {
        var incomingValue = (string)o;
        if (!_displayRendering.CanDrawText(incomingValue))
        {
            return new ValidationResult(false, ElreVio.Visualization.Properties.Resources.IllegalSymbols);
        }
        
        return ValidationResult.Success;
    }

    ValidationResult ValidateSize(object o)
    {
        if ((int)o > _maxLength)
        {
            return new ValidationResult(false, ElreVio.Visualization.Properties.Resources.String71);
        }

        return ValidationResult.Success;
    }
}
