using System; 
using System.Collections.Generic;
using System.Resources;
using System.Globalization;
using System.Reflection;
using Infragistics.Shared;




/// <summary>
/// Infragistics WPF-specific implementation of System.Resources.ResourceManager
/// </summary>
/// <remarks>
/// <para class="body">
/// Contrary to what you might expect (with a name like ResourceManager), this does not actually 
/// inherit from System.Resources.ResourceManager.
/// </para>
/// </remarks>
internal sealed class SR
{
	/// <summary>
	/// Created once on first use by GetLoader and shared by every thread afterwards.
	/// </summary>
	private static SR loader;
	/// <summary>
	/// One manager per non-empty name in the semicolon-separated list, searched in order; the first
	/// non-null result wins.
	/// </summary>
	private ResourceManager[] resources;

	
	
	private SR()
	{
		// A semicolon-separated list; with this single name the array below ends up holding
		// exactly one manager.
		string resourceNames = "Infragistics.Controls.Editors.strings";
		string[] names = resourceNames.Split(';');
		int resourceCount = 0;
		// Counts first so the array is sized exactly, since empty segments such as a trailing ';'
		// are skipped.
		foreach (string name in names)
		{
			if (name != null && name.Length > 0)
				resourceCount++;
		}

		this.resources = new ResourceManager[resourceCount];
		
		Assembly asm = GetType().Assembly;

		{
			int index = 0;
			foreach (string name in names)
			{
				if (name != null && name.Length > 0)
					this.resources[index++] = new ResourceManager(name, asm);
			}
		}
	}

    /// <summary>
    /// Each thread gets its own cache, so a string created on one thread is never reused on
    /// another.
    /// </summary>
    [ThreadStatic]
    private static Dictionary<DynamicResourceString.ID, DynamicResourceString> _dynamicResourceStrings = null;

	/// <summary>
	/// Returns a dynamic resource string. This string can change value based on whether or not
	/// the ResourceCustomizer changes (by implementing a custom ResourceCustomizer and 
	/// setting it to the ResourceCustomizerLocator's static property.
	/// </summary>
	/// <param name="name">the name of the string</param>
	/// <param name="args">any formatting args</param>
	/// <param name="culture">the target language</param>
	/// <returns>A DynamicResourceString object</returns>
	public static DynamicResourceString GetDynamicResourceString( string name, object[] args, CultureInfo culture )
	{
		// Locking on typeof(SR) shares one lock with GetLoader, so cache creation and loader
		// creation are serialized together.
		lock (typeof(SR))
		{
	        // Culture, name and args together form the key, so the same name with different args
	        // yields separate cached strings.
	        DynamicResourceString.ID dynResStringId = new DynamicResourceString.ID(culture, name, args);
	        DynamicResourceString rs = null;

	        if (_dynamicResourceStrings == null)
	            _dynamicResourceStrings = new Dictionary<DynamicResourceString.ID, DynamicResourceString>();
	        else
	            // look up if we've already created one
	            _dynamicResourceStrings.TryGetValue(dynResStringId, out rs);
			
			// if we didn't find one create one and store it
			if (null == rs)
			{
				// The customizer current at creation time is captured; a cached entry keeps the
				// one it was built with.
				rs = new InternalDynamicResourceString( ResourceCustomizerLocator.Customizer, culture, name, args );
				_dynamicResourceStrings.Add(dynResStringId, rs);
			}

			// return our dynamic resource string
			// or return the one we found
			return rs;
		}
	}

	private static SR GetLoader()
	{
		// Double-checked so the lock is only taken until the loader exists.
		if (loader == null)
		{
			lock (typeof(SR))
			{
				if (loader == null)
					loader = new SR();
			}
		}
		return loader;
	}

    public static string GetString( string name )
    {
        return GetString( (CultureInfo)null, name );
    }

    public static string GetString( string name, params object[] args )
    {
		return GetString( null, name, args );
    }

	public static string GetString( CultureInfo culture, string name )
	{
		return GetString( culture, name, (object[])null );
	}

	public static string GetString( CultureInfo culture, string name, params object[] args )
	{
		return GetStringHelper( true, culture, name, args );
	}

	private static string GetStringHelper(  bool allowCustomizedStrings, CultureInfo culture, string name, params object[] args )
	{
		// Customized text takes precedence over resource text when allowed.
		string s = null;

		if ( allowCustomizedStrings )
			s = ResourceCustomizerLocator.Customizer.GetCustomizedString( name );

		if ( s == null )
		{
			SR loader = SR.GetLoader();
			// GetLoader never returns null here, so this path only guards the contract.
			if (loader == null)
				return string.Empty;

			s = loader.GetString(name, culture);

			// A missing resource becomes an empty string, so callers never receive null.
			if (s == null)
				s = string.Empty;
		}

		// Strings of two characters or fewer are returned unformatted; the shortest placeholder
		// "{0}" needs three.
		if ( null != args && args.Length > 0 && s.Length > 2 )
		{
			// A malformed format string or mismatched args leaves the unformatted text in place
			// instead of throwing.
			try 
			{
				s = string.Format( null, s, args );
			} 
			catch 
			{
				// ignore any format errors
			}
		}

		return s;
	}

    private string GetString(string name, CultureInfo culture)
    {
        // Returns null rather than empty when no manager has the name, letting the caller
        // substitute its own default.
        foreach (ResourceManager resourceManager in this.resources)
        {
            string s = resourceManager.GetString(name, culture);
            if (s != null)
                return s;
        }
        return null;
    }

    public static string GetUncustomizedString( string name )
    {
        return GetUncustomizedString( (CultureInfo)null, name );
    }

	public static string GetUncustomizedString( string name, params object[] args )
	{
		return GetUncustomizedString( (CultureInfo)null, name, args );
	}

	public static string GetUncustomizedString( CultureInfo culture, string name )
	{
		return GetUncustomizedString( culture, name, (object[])null );
	}

	public static string GetUncustomizedString( CultureInfo culture, string name, params object[] args )
	{
		return GetStringHelper( false, culture, name, args );
	}

	public static object GetObject( string name )
	{
		return GetObject( (CultureInfo)null, name );
	}

	public static object GetObject( CultureInfo culture, string name )
	{
        SR loader = SR.GetLoader();
        if (loader == null)
            return null;

        return loader.GetObject(name, culture);
	}

    private object GetObject(string name, CultureInfo culture)
    {
        foreach (ResourceManager resourceManager in this.resources)
        {
            object obj = resourceManager.GetObject(name, culture);
            if (obj != null)
                return obj;
        }
        return null;
    }
}

[AttributeUsageAttribute(AttributeTargets.All, AllowMultiple = false, Inherited = true)]
internal sealed class LocalizedCategoryAttribute : System.ComponentModel.CategoryAttribute
{
	#region Constructor

	/// <summary>
	/// Constructor
	/// </summary>
	public LocalizedCategoryAttribute( string category ) : base( category )
	{
	}

	#endregion Constructor



	#region Base Class Overrides

	/// <summary>
	/// Returns the localized string.
	/// </summary>
	/// <param name="value">The token to use in resource lookup</param>
	/// <returns>A localized string</returns>
	protected override string GetLocalizedString( string value )
	{
        // Uncustomized, so design-time category labels always come from the resources and ignore
        // any customizer.
        return SR.GetUncustomizedString(null, value);
    }

#endregion Base Class Overrides
}

/// <summary>
/// A <see cref="System.ComponentModel.DescriptionAttribute"/> whose description is resolved to a localized string.
/// </summary>
[AttributeUsageAttribute( AttributeTargets.All, AllowMultiple = false, Inherited = true )]
internal sealed class LocalizedDescriptionAttribute : System.ComponentModel.DescriptionAttribute
{
	#region Member Variables

    private bool loaded = false;

	#endregion Member Variables


	
	#region Constructor

    /// <summary>
    /// Constructor
    /// </summary>
    public LocalizedDescriptionAttribute(string description) : base(description)
    {

    }

	#endregion Constructor
	  
	#region Base override Properties

    /// <summary>
    /// Returns the value of the description with the value (in the constructor) converted to a localized string.
    /// </summary>
    public override string Description
    {
        get
        {
            // Resolved once on first read; later reads return the stored localized value.
            if ( !this.loaded )
            {
                this.loaded = true;
                // The constructor argument is a resource key; it is replaced with its localized
                // text here.
                this.DescriptionValue = SR.GetUncustomizedString(null, base.Description);
            }

            return base.Description;
        }
    }

	#endregion Base Class Overrides
}
