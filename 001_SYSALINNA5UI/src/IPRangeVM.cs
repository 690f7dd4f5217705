/*
 * Wraps one IP-range string, held in Data, as a bindable view model. The string constructor
 * classifies the text into an IPRangeType through IPRangeFormatter and fills the per-type fields
 * from it. Each per-type setter rebuilds Data from its fields, and the Data setter raises change
 * notices for the derived properties and fires DataChanged. CalculatedFrom, CalculatedTo, Count
 * and IsValid are recomputed from Data on every read. The static SelfIPs and ServerIP are shared
 * by all instances, and IsSelf uses them to tell whether Data names this machine or the server.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using SYSALIN.Toolkit;

namespace SYSALIN.NA5.UI
{
    public class IPRangeVM : VMBase
    {
        /// <summary>
        /// Process-wide cache, filled on the first read of SelfIPs and reused by every instance
        /// after that.
        /// </summary>
        private static List<string> _selfIPs;
        public static IEnumerable<string> SelfIPs
        {
            get
            {
                if (_selfIPs == null)
                {
                    _selfIPs = new List<string>();
                    try
                    {
                        string hostName = Dns.GetHostName();
                        if (!string.IsNullOrWhiteSpace(hostName))
                        {
                            IPAddress[] addresses = Dns.GetHostAddresses(hostName);
                            if (addresses != null && addresses.Length > 0)
                            {
                                foreach (IPAddress address in addresses)
                                {
                                    string val = address.ToString();
                                    // Only addresses that IPFormatter accepts as valid are kept;
                                    // the others are dropped without notice.
                                    if (IPFormatter.IsValidIP(val))
                                    {
                                        _selfIPs.Add(val);
                                    }
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // The list is already non-null here, so it keeps any addresses added
                        // before the failure and resolution is never attempted again.
                        Microsoft.Windows.Controls.MessageBox.Show("Self IP resolving failed with message : " + ex.Message);
                    }
                }
                return _selfIPs;
            }
        }

        public bool IsSelf
        {
            get
            {
                if (SelfIPs.Contains(_data) || ServerIP == _data)
                {
                    return true;
                }
                return false;
            }
        }

        private static string _serverIP;
        public static string ServerIP
        {
            get { return _serverIP; }
            set
            {
                // An invalid value is ignored without error, and the previous ServerIP stays in
                // place.
                if (IPFormatter.IsValidIP(value))
                {
                    _serverIP = value;
                }
            }
        }

        private string _data;
        private IPRangeType _type;
        private string _single, _from;
        /// <summary>
        /// Assigning _to or _base directly bypasses the To and Base setters, so Data is not rebuilt
        /// and no change notice is raised.
        /// </summary>
        public string _to;
        public string _base;
        private string _mask;
        /// <summary>
        /// Stays null when the CIDR text from the formatter does not parse as an integer.
        /// </summary>
        private int? _cidr;
        private string _wildcard;
        private string _url;

        private bool _isOverlay;
        public bool IsOverlay
        {
            get { return _isOverlay; }
            set
            {
                if (_isOverlay != value)
                {
                    _isOverlay = value;
                    OnPropetyChanged("IsOverlay");
                }
            }
        }

        private string _overlayWithData;
        public string OverlayWithData
        {
            get { return _overlayWithData; }
            set { if (_overlayWithData != value) { _overlayWithData = value; OnPropetyChanged("OverlayWithData"); } }
        }

        public bool CanInclude { get; set; }
        public bool CanChanged { get; set; }

        /// <summary>
        /// GetTypeFromData runs first and throws on invalid text, so the fields are filled only
        /// from a valid range; every Get call runs whatever the type is.
        /// </summary>
        public IPRangeVM(string data)
        {
            _data = data;
            _type = GetTypeFromData(_data);
            // fill properties belongs to type
            if (IPRangeFormatter.IsSingleFormat(_data)) _single = _data;
            _from = IPRangeFormatter.GetFrom(_data);
            _to = IPRangeFormatter.GetTo(_data);
            _mask = IPRangeFormatter.GetMask(_data);
            _base = IPRangeFormatter.GetBase(_data);
            int cidr;
            if (int.TryParse(IPRangeFormatter.GetCIDR(_data), out cidr)) _cidr = cidr;
            if (IPRangeFormatter.IsWildcardFormat(_data)) _wildcard = _data;
            if (IPRangeFormatter.IsURLFormat(_data)) _url = _data;
        }

        /// <summary>
        /// Creates an empty range of the given type; Data and every field stay null until the
        /// setters assign them.
        /// </summary>
        public IPRangeVM(IPRangeType type)
        {
            _type = type;
        }

        #region type operations

        // gets type of ip-range by using formatter static method IsXFormat
        private IPRangeType GetTypeFromData(string ipRange)
        {
            // Order matters because the first matching check wins; the Nessus from-to form is
            // tested before the general from-to form, and both map to FromTo.
            if (!IPRangeFormatter.IsValidIPRange(ipRange)) throw new Exception("IPRange : " + ipRange + " from is not valid, can not get type from it in the initialization of IPRangeVM2");
            if (IPRangeFormatter.IsSingleFormat(ipRange)) return IPRangeType.Single;
            if (IPRangeFormatter.IsNessusFromToFormat(ipRange)) return IPRangeType.FromTo;
            if (IPRangeFormatter.IsFromToFormat(ipRange)) return IPRangeType.FromTo;
            if (IPRangeFormatter.IsMaskFormat(ipRange)) return IPRangeType.Mask;
            if (IPRangeFormatter.IsCIDRFormat(ipRange)) return IPRangeType.CIDR;
            if (IPRangeFormatter.IsWildcardFormat(ipRange)) return IPRangeType.Wildcard;
            if (IPRangeFormatter.IsURLFormat(ipRange)) return IPRangeType.URL;
            // Reached only when the text passes IsValidIPRange but matches none of the individual
            // format checks.
            throw new Exception("Although showed as valid IPRange, but can not reduced type of it, there must be something wrong");
        }

        #endregion type operations

        #region properties

        public string Data
        {
            get { return _data; }
            set
            {
                // Assigning an equal value does nothing. A change raises the derived notices
                // before "Data" and then DataChanged, but it does not reclassify _type or refill
                // the per-type fields.
                if (_data != value)
                {
                    _data = value;
                    OnPropetyChanged("CalculatedFrom");
                    OnPropetyChanged("CalculatedTo");
                    OnPropetyChanged("Count");
                    OnPropetyChanged("IsValid");
                    OnPropetyChanged("Data");
                    if (DataChanged != null) DataChanged();
                }
            }
        }

        public event Action DataChanged;

        public IPRangeType Type
        {
            get { return _type; }
        }
        public string Single
        {
            get { return _single; }
            set
            {
                if (_single != value)
                {
                    _single = value;
                    Data = _single;
                }
            }
        }
        public string From
        {
            get { return _from; }
            set
            {
                if (_from != value)
                {
                    _from = value;
                    Data = _from + "-" + _to;
                }
            }
        }
        public string To
        {
            get { return _to; }
            set
            {
                if (_to != value)
                {
                    _to = value;
                    Data = _from + "-" + _to;
                }
            }
        }
        public string Base
        {
            get { return _base; }
            set
            {
                if (_base != value)
                {
                    _base = value;
                    // Mask and CIDR ranges share Base, so _type chooses the suffix. Any other type
                    // throws, but only after _base has already been changed.
                    if (_type == IPRangeType.Mask)
                    {
                        Data = _base + "/" + _mask;
                    }
                    else if (_type == IPRangeType.CIDR)
                    {
                        // A null _cidr concatenates as empty text, so the result is "base/".
                        Data = _base + "/" + _cidr;
                    }
                    else
                    {
                        throw new Exception("Base of IPRange is set, but it is neither Mask or CIDR");
                    }
                }
            }
        }
        public string Mask
        {
            get { return _mask; }
            set
            {
                if (_mask != value)
                {
                    _mask = value;
                    // Unlike Base, this setter does not check _type and always writes the mask
                    // form.
                    Data = _base + "/" + _mask;
                }
            }
        }
        public int? CIDR
        {
            get { return _cidr; }
            set
            {
                if (_cidr != value)
                {
                    _cidr = value;
                    Data = _base + "/" + _cidr;
                }
            }
        }
        public string Wildcard
        {
            get { return _wildcard; }
            set
            {
                if (_wildcard != value)
                {
                    _wildcard = value;
                    Data = _wildcard;
                }
            }
        }
        public string URL
        {
            get { return _url; }
            set
            {
                if (_url != value)
                {
                    _url = value;
                    Data = _url;
                }
            }
        }

        public bool IsValid
        {
            // Validates the current Data on every read, so it follows edits made through any of
            // the setters.
            get { return IPRangeFormatter.IsValidIPRange(Data); }
        }

        public string CalculatedFrom
        {
            get
            {
                if (IsValid)
                {
                    // Computed from Data rather than from _from, so it also covers Mask, CIDR and
                    // Wildcard forms. It returns null whenever Data is invalid.
                    return IPRangeFormatter.GetFrom(Data);
                }
                return null;
            }
        }

        public string CalculatedTo
        {
            get
            {
                if (IsValid)
                {
                    return IPRangeFormatter.GetTo(Data);
                }
                return null;
            }
        }

        public int Count
        {
            get
            {
                if (IsValid)
                {
                    // Returns 0 for invalid Data, so callers cannot tell an invalid range apart
                    // from an empty one by this value alone.
                    return IPRangeFormatter.GetCount(Data);
                }
                return 0;
            }
        }

        #endregion properties
    }
}
