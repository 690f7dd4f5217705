/*
 * Two enums give fixed integer codes, one for a level's kind and one for a scope. Every member has
 * an explicit value, so casts to and from int depend only on these numbers, not on the order in
 * which the members are written.
 */
namespace Infragistics.Olap.Data.Xmla.SqlAnalysisServices2008 { 
    
    
    public enum LevelType {
        
        Regular = 0,
        
        All = 1,
        
        Calculated = 2,
        
        /// <summary>
        /// Every Time-prefixed member below keeps this 4 bit set, e.g. TimeYears 20 = 16 + 4 and
        /// TimeHours 772 = 768 + 4.
        /// </summary>
        Time = 4,
        
        ReservedForFutureUse = 8,
        
        TimeYears = 20,
        
        TimeHalfYears = 36,
        
        TimeQuarters = 68,
        
        TimeMonths = 132,
        
        TimeWeeks = 260,
        
        TimeDays = 516,
        
        TimeHours = 772,
        
        TimeMinutes = 1028,
        
        TimeSeconds = 2052,
        
        TimeUndefined = 4100,
        
        OrgUnit = 4113,
        
        BillOfMaterialsResource = 4114,
        
        Quantitative = 4115,
        
        Account = 4116,
        
        Utility = 4118,
        
        Scenario = 4117,
        
        Customer = 4129,
        
        CustomerGroup = 4130,
        
        CustomerHousehold = 4131,
        
        Product = 4145,
        
        ProductGroup = 4146,
        
        Channel = 4193,
        
        Representative = 4194,
        
        Person = 4161,
        
        Company = 4162,
        
        CurrencySource = 4177,
        
        CurrencyDestination = 4178,
        
        Promotion = 4209,
        
        /// <summary>
        /// The Geo members run from 8193 to 8200, but GeoPoint and GeoPostalCode are written out of
        /// numeric order.
        /// </summary>
        GeoContinent = 8193,
        
        GeoRegion = 8194,
        
        GeoCountry = 8195,
        
        GeoStateOrProvince = 8196,
        
        GeoCounty = 8197,
        
        GeoCity = 8198,
        
        GeoPoint = 8200,
        
        GeoPostalCode = 8199,
    }
    
    public enum ScopeType {
        
        /// <summary>
        /// A field of this type holds zero, which is Unknown, until it is assigned.
        /// </summary>
        Unknown = 0,
        
        Global = 1,
        
        Session = 2,
    }
}
