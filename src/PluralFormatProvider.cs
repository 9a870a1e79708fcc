using System;

/// <summary>
/// Plural format provider.
/// </summary>
public class PluralFormatProvider : IFormatProvider, ICustomFormatter
{
	/// <summary>
	/// Initializes a new instance of the <see cref="PluralFormatProvider"/> class.
	/// </summary>
	public PluralFormatProvider ()
	{

	}

	/// <summary>
	/// Gets the format.
	/// </summary>
	/// <returns>The format.</returns>
	/// <param name="formatType">Format type.</param>
	public object GetFormat(Type formatType)
	{
		// Returns itself for every requested type, so string.Format sends each placeholder to
		// Format below.
		return this;
	}
	
	/// <summary>
	/// Format the specified format, arg and formatProvider.
	/// </summary>
	/// <param name="format">Format.</param>
	/// <param name="arg">Argument.</param>
	/// <param name="formatProvider">Format provider.</param>
	public string Format(string format, object arg, IFormatProvider formatProvider)
	{
		// Other placeholders and arguments are formatted as usual.
		if (format == null || !(arg is int))
			return arg is IFormattable ? ((IFormattable)arg).ToString(format, null) : Convert.ToString(arg);
		// The format holds the singular and plural forms split by ';'. For {0:item;items}, 1 gives
		// "1 item", 3 gives "3 items", and 0 or negatives take the plural. Without a ';', any
		// value other than 1 throws.
		var formatStrings = format.Split(';');
		var value = (int) arg;
		var formatIndex = value == 1 ? 0 : 1;
		return value + " " + formatStrings[formatIndex];
	}
}
