namespace Dratezo.Tools.DataDictionary
{
    /// <summary>
    /// The kind of a system parameter XML, stored as SystemParams.ParamType.
    /// </summary>
    public enum ParamType
    {
        /// <summary>Default loan rates.</summary>
        Normal = 0,

        /// <summary>Defaults for a new client.</summary>
        Client = 1,

        /// <summary>Financial parameters.</summary>
        Financial = 2,

        /// <summary>Rates such as the CPI.</summary>
        Rate = 3,

        /// <summary>Education fees.</summary>
        Education = 4,

        /// <summary>Income-tax rate tables.</summary>
        Tax = 5
    }
}
