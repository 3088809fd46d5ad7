// Stand-in for WMI's System.Management (Mono's copy throws NotImplementedException): the members the
// project's code calls, written from its calls. WMI here holds two classes in root\cimv2:
// Win32_OperatingSystem, one instance with the Caption and CodeSet of this machine (Caption from
// /etc/os-release), and Win32_USBHub, the USB devices plugged in here: one instance for each line of the
// file that the environment variable WMI_USBHUBS names, the line being its Description (no instances
// with the variable unset or the file missing); removing a line unplugs that device. A
// ManagementEventWatcher on __InstanceDeletionEvent polls the class its condition names at the query's
// WithinInterval, on its own thread until Stop, and raises EventArrived for each instance gone since
// the last poll (NewEvent's TargetInstance is that instance). Any other class or namespace is answered
// as WMI answers one it doesn't have: a ManagementException with InvalidClass or InvalidNamespace; a
// property an instance doesn't have gives NotFound.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;

namespace System.Management
{
    public enum ManagementStatus
    {
        NoError = 0,
        Failed = unchecked((int)0x80041001),
        NotFound = unchecked((int)0x80041002),
        InvalidNamespace = unchecked((int)0x8004100E),
        InvalidClass = unchecked((int)0x80041010),
        InvalidQuery = unchecked((int)0x80041017)
    }

    public enum ImpersonationLevel
    {
        Default = 0,
        Anonymous = 1,
        Identify = 2,
        Impersonate = 3,
        Delegate = 4
    }

    public enum AuthenticationLevel
    {
        Unchanged = -1,
        Default = 0,
        None = 1,
        Connect = 2,
        Call = 3,
        Packet = 4,
        PacketIntegrity = 5,
        PacketPrivacy = 6
    }

    public class ManagementException : SystemException
    {
        public ManagementException(ManagementStatus errorCode, string text)
            : base(text + " ")
        {
            ErrorCode = errorCode;
        }

        public ManagementStatus ErrorCode { get; private set; }
    }

    public class ConnectionOptions
    {
        public ImpersonationLevel Impersonation { get; set; }

        public AuthenticationLevel Authentication { get; set; }

        public bool EnablePrivileges { get; set; }
    }

    public class ObjectGetOptions
    {
    }

    public class InvokeMethodOptions
    {
    }

    public class ManagementPath
    {
        public ManagementPath()
        {
        }

        public ManagementPath(string path)
        {
            Path = path;
        }

        public string Server { get; set; }

        public string NamespacePath { get; set; }

        public string RelativePath { get; set; }

        /// <summary>The full path: [\\server\]namespace[:relative path].</summary>
        public string Path
        {
            get
            {
                string path = string.IsNullOrEmpty(NamespacePath) ? RelativePath : NamespacePath + (string.IsNullOrEmpty(RelativePath) ? "" : ":" + RelativePath);
                return string.IsNullOrEmpty(Server) ? path : @"\\" + Server + @"\" + path;
            }
            set
            {
                string path = value ?? "";
                Match server = Regex.Match(path, @"^\\\\([^\\]+)\\(.*)$");
                Server = server.Success ? server.Groups[1].Value : null;
                path = server.Success ? server.Groups[2].Value : path;
                int colon = path.IndexOf(':');
                if (colon >= 0)
                {
                    NamespacePath = path.Substring(0, colon);
                    RelativePath = path.Substring(colon + 1);
                }
                else if (path.Contains(@"\"))
                {
                    NamespacePath = path;
                    RelativePath = null;
                }
                else
                {
                    NamespacePath = null;
                    RelativePath = path;
                }
            }
        }

        public string ClassName
        {
            get { return RelativePath == null ? null : RelativePath.Split('.', '=')[0]; }
        }

        public override string ToString()
        {
            return Path;
        }
    }

    public class ManagementScope
    {
        public ManagementScope()
        {
            Path = new ManagementPath(@"root\cimv2");
            Options = new ConnectionOptions();
        }

        public ManagementScope(string path)
        {
            Path = new ManagementPath(path);
            Options = new ConnectionOptions();
        }

        public ManagementPath Path { get; set; }

        public ConnectionOptions Options { get; set; }

        public bool IsConnected { get; private set; }

        /// <summary>
        /// Connect only checks the namespace name in this stub and never reads Options, while
        /// System.Management uses the impersonation, authentication and privilege settings to make
        /// the connection.
        /// </summary>
        public void Connect()
        {
            Wmi.CheckNamespace(Path.NamespacePath);
            IsConnected = true;
        }
    }

    public class ManagementQuery
    {
        public ManagementQuery()
        {
        }

        public ManagementQuery(string query)
        {
            QueryString = query;
        }

        public virtual string QueryString { get; set; }
    }

    public class ObjectQuery : ManagementQuery
    {
        public ObjectQuery()
        {
        }

        public ObjectQuery(string query)
            : base(query)
        {
        }
    }

    public class EventQuery : ManagementQuery
    {
    }

    public class WqlEventQuery : EventQuery
    {
        public string EventClassName { get; set; }

        public TimeSpan WithinInterval { get; set; }

        public string Condition { get; set; }
    }

    public class PropertyData
    {
        internal PropertyData(ManagementBaseObject owner, string name)
        {
            Owner = owner;
            Name = name;
        }

        private ManagementBaseObject Owner { get; set; }

        public string Name { get; private set; }

        public object Value
        {
            get { return Owner[Name]; }
            set { Owner[Name] = value; }
        }
    }

    public class PropertyDataCollection : ICollection, IEnumerable
    {
        private readonly ManagementBaseObject owner;

        internal PropertyDataCollection(ManagementBaseObject owner)
        {
            this.owner = owner;
        }

        public virtual PropertyData this[string propertyName]
        {
            get
            {
                owner.Values();
                return new PropertyData(owner, propertyName);
            }
        }

        public int Count
        {
            get { return owner.Values().Count; }
        }

        public bool IsSynchronized
        {
            get { return false; }
        }

        public object SyncRoot
        {
            get { return this; }
        }

        public void CopyTo(Array array, int index)
        {
            foreach (PropertyData data in this)
            {
                array.SetValue(data, index++);
            }
        }

        public IEnumerator GetEnumerator()
        {
            List<PropertyData> all = new List<PropertyData>();
            foreach (string name in owner.Values().Keys)
            {
                all.Add(new PropertyData(owner, name));
            }
            return all.GetEnumerator();
        }
    }

    public class ManagementBaseObject : Component, ICloneable
    {
        // The instance's properties; null for an object not yet bound to its class.
        internal Dictionary<string, object> values;

        internal ManagementBaseObject(Dictionary<string, object> values)
        {
            this.values = values;
        }

        /// <summary>The object's properties, bound to its class first where it isn't yet.</summary>
        internal virtual Dictionary<string, object> Values()
        {
            return values;
        }

        public virtual PropertyDataCollection Properties
        {
            get { return new PropertyDataCollection(this); }
        }

        public object this[string propertyName]
        {
            get
            {
                object value;
                if (!Values().TryGetValue(propertyName, out value))
                {
                    throw new ManagementException(ManagementStatus.NotFound, "Not found");
                }
                return value;
            }
            set
            {
                if (!Values().ContainsKey(propertyName))
                {
                    throw new ManagementException(ManagementStatus.NotFound, "Not found");
                }
                values[propertyName] = value;
            }
        }

        /// <summary>
        /// Clone gives a plain ManagementBaseObject in this stub even when called on a
        /// ManagementObject, which in System.Management returns a ManagementObject.
        /// </summary>
        public virtual object Clone()
        {
            return new ManagementBaseObject(new Dictionary<string, object>(Values(), StringComparer.OrdinalIgnoreCase));
        }
    }

    public class ManagementObject : ManagementBaseObject
    {
        public ManagementObject()
            : base(null)
        {
            Path = new ManagementPath();
        }

        public ManagementObject(ManagementPath path)
            : base(null)
        {
            Path = path;
        }

        public ManagementObject(string path)
            : this(new ManagementPath(path))
        {
        }

        internal ManagementObject(ManagementPath path, Dictionary<string, object> values)
            : base(values)
        {
            Path = path;
        }

        public virtual ManagementPath Path { get; set; }

        internal override Dictionary<string, object> Values()
        {
            if (values == null)
            {
                // Binding to an object of a class WMI doesn't have fails there.
                Wmi.Class(Path.NamespacePath, Path.ClassName);
                throw new ManagementException(ManagementStatus.NotFound, "Not found");
            }
            return values;
        }

        /// <summary>
        /// Every method call fails with NotFound in this stub, even for methods the class has in
        /// WMI, such as those of Win32_OperatingSystem.
        /// </summary>
        public ManagementBaseObject GetMethodParameters(string methodName)
        {
            Values();
            throw new ManagementException(ManagementStatus.NotFound, "Method not found");
        }

        public ManagementBaseObject InvokeMethod(string methodName, ManagementBaseObject inParameters, InvokeMethodOptions options)
        {
            Values();
            throw new ManagementException(ManagementStatus.NotFound, "Method not found");
        }
    }

    public class ManagementClass : ManagementObject
    {
        private readonly ManagementScope scope;

        public ManagementClass()
        {
            scope = new ManagementScope();
        }

        public ManagementClass(string path)
            : base(new ManagementPath(path))
        {
            scope = new ManagementScope(Path.NamespacePath ?? @"root\cimv2");
        }

        public ManagementClass(ManagementScope scope, ManagementPath path, ObjectGetOptions options)
            : base(path)
        {
            this.scope = scope ?? new ManagementScope();
        }

        /// <summary>
        /// A class object lists no properties in this stub, while in System.Management its
        /// Properties holds the property definitions of the class.
        /// </summary>
        internal override Dictionary<string, object> Values()
        {
            // A class object has no property values of its own; it binds to its class.
            Wmi.Class(scope.Path.NamespacePath, Path.ClassName);
            return new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
        }

        public ManagementObjectCollection GetInstances()
        {
            return new ManagementObjectCollection(Wmi.Class(scope.Path.NamespacePath, Path.ClassName));
        }
    }

    public class ManagementObjectCollection : ICollection, IEnumerable, IDisposable
    {
        private readonly List<ManagementBaseObject> objects;

        internal ManagementObjectCollection(List<ManagementBaseObject> objects)
        {
            this.objects = objects;
        }

        public int Count
        {
            get { return objects.Count; }
        }

        public bool IsSynchronized
        {
            get { return false; }
        }

        public object SyncRoot
        {
            get { return this; }
        }

        public void CopyTo(Array array, int index)
        {
            ((ICollection)objects).CopyTo(array, index);
        }

        public ManagementObjectEnumerator GetEnumerator()
        {
            return new ManagementObjectEnumerator(objects);
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        /// <summary>
        /// Dispose does nothing in this stub, while the System.Management collection releases its
        /// WMI objects.
        /// </summary>
        public void Dispose()
        {
        }

        public class ManagementObjectEnumerator : IEnumerator, IDisposable
        {
            private readonly List<ManagementBaseObject> objects;
            private int index = -1;

            internal ManagementObjectEnumerator(List<ManagementBaseObject> objects)
            {
                this.objects = objects;
            }

            public ManagementBaseObject Current
            {
                get { return objects[index]; }
            }

            object IEnumerator.Current
            {
                get { return Current; }
            }

            public bool MoveNext()
            {
                return ++index < objects.Count;
            }

            public void Reset()
            {
                index = -1;
            }

            public void Dispose()
            {
            }
        }
    }

    public class ManagementObjectSearcher : Component
    {
        public ManagementObjectSearcher()
            : this(new ManagementScope(), new ObjectQuery())
        {
        }

        public ManagementObjectSearcher(string queryString)
            : this(new ManagementScope(), new ObjectQuery(queryString))
        {
        }

        public ManagementObjectSearcher(string scope, string queryString)
            : this(new ManagementScope(scope), new ObjectQuery(queryString))
        {
        }

        public ManagementObjectSearcher(ManagementScope scope, ObjectQuery query)
        {
            Scope = scope;
            Query = query;
        }

        public ManagementScope Scope { get; set; }

        public ObjectQuery Query { get; set; }

        /// <summary>Runs a WQL "SELECT ... FROM class [WHERE ...]" query on the one class WMI has here.</summary>
        public ManagementObjectCollection Get()
        {
            // Only the class after FROM is read in this stub, and the select list and any WHERE
            // clause are ignored, so every instance comes back. WMI filters by the WHERE clause
            // and returns only the selected properties.
            Match query = Regex.Match(Query.QueryString ?? "", @"^\s*select\s+.+?\s+from\s+(\w+)", RegexOptions.IgnoreCase);
            if (!query.Success)
            {
                throw new ManagementException(ManagementStatus.InvalidQuery, "Invalid query");
            }
            return new ManagementObjectCollection(Wmi.Class(Scope.Path.NamespacePath, query.Groups[1].Value));
        }
    }

    public class ManagementEventArgs : EventArgs
    {
    }

    public class EventArrivedEventArgs : ManagementEventArgs
    {
        public ManagementBaseObject NewEvent { get; internal set; }
    }

    public delegate void EventArrivedEventHandler(object sender, EventArrivedEventArgs e);

    public class ManagementEventWatcher : Component
    {
        public ManagementEventWatcher(ManagementScope scope, EventQuery query)
        {
            Scope = scope;
            Query = query;
        }

        public ManagementScope Scope { get; set; }

        public EventQuery Query { get; set; }

        public event EventArrivedEventHandler EventArrived;

        // Set by Stop: the polling thread ends.
        private ManualResetEvent stopped;

        /// <summary>Subscribes to the events of the class the query's condition names ("TargetInstance ISA 'class'").</summary>
        public void Start()
        {
            WqlEventQuery query = Query as WqlEventQuery;
            Match target = Regex.Match(query == null ? "" : query.Condition ?? "", @"ISA\s+'(\w+)'", RegexOptions.IgnoreCase);
            string namespacePath = Scope.Path.NamespacePath, className = target.Success ? target.Groups[1].Value : null;
            List<ManagementBaseObject> last = Wmi.Class(namespacePath, className);
            // Any event class but __InstanceDeletionEvent starts nothing in this stub and never
            // raises EventArrived, while WMI delivers creation and modification events as well.
            if (query == null || !string.Equals((query.EventClassName ?? "").Trim(), "__InstanceDeletionEvent", StringComparison.OrdinalIgnoreCase))
            {
                return;
            }
            ManualResetEvent stop = stopped = new ManualResetEvent(false);
            new Thread(() =>
            {
                while (!stop.WaitOne(query.WithinInterval))
                {
                    List<ManagementBaseObject> now = Wmi.Class(namespacePath, className);
                    List<string> present = now.ConvertAll(Wmi.Key);
                    foreach (ManagementBaseObject instance in last)
                    {
                        if (!present.Remove(Wmi.Key(instance)) && !stop.WaitOne(0))
                        {
                            Raise(instance);
                        }
                    }
                    last = now;
                }
            }) { IsBackground = true }.Start();
        }

        private void Raise(ManagementBaseObject instance)
        {
            Dictionary<string, object> deletion = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
            deletion["TargetInstance"] = instance;
            EventArrivedEventHandler handlers = EventArrived;
            foreach (EventArrivedEventHandler handler in handlers == null ? new Delegate[0] : handlers.GetInvocationList())
            {
                // As WMI delivers an event: an exception a handler throws is dropped.
                try
                {
                    handler(this, new EventArrivedEventArgs { NewEvent = new ManagementBaseObject(deletion) });
                }
                catch (Exception)
                {
                }
            }
        }

        public void Stop()
        {
            if (stopped != null)
            {
                stopped.Set();
                stopped = null;
            }
        }
    }

    /// <summary>What WMI holds on this machine.</summary>
    internal static class Wmi
    {
        internal static void CheckNamespace(string namespacePath)
        {
            string name = (namespacePath ?? @"root\cimv2").TrimStart('\\');
            if (!string.Equals(name, @"root\cimv2", StringComparison.OrdinalIgnoreCase))
            {
                throw new ManagementException(ManagementStatus.InvalidNamespace, "Invalid namespace");
            }
        }

        /// <summary>The instances of a class.</summary>
        internal static List<ManagementBaseObject> Class(string namespacePath, string className)
        {
            CheckNamespace(namespacePath);
            if (string.Equals(className, "Win32_USBHub", StringComparison.OrdinalIgnoreCase))
            {
                return UsbHubs();
            }
            if (!string.Equals(className, "Win32_OperatingSystem", StringComparison.OrdinalIgnoreCase))
            {
                throw new ManagementException(ManagementStatus.InvalidClass, "Invalid class");
            }
            Dictionary<string, object> os = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
            os["Caption"] = OperatingSystemName();
            os["CodeSet"] = Encoding.Default.CodePage.ToString();
            return new List<ManagementBaseObject> { new ManagementObject(new ManagementPath(@"root\cimv2:Win32_OperatingSystem=@"), os) };
        }

        /// <summary>The USB devices plugged in: a line of the file WMI_USBHUBS names is one's Description.</summary>
        private static List<ManagementBaseObject> UsbHubs()
        {
            List<ManagementBaseObject> hubs = new List<ManagementBaseObject>();
            string file = Environment.GetEnvironmentVariable("WMI_USBHUBS");
            foreach (string line in string.IsNullOrEmpty(file) || !File.Exists(file) ? new string[0] : File.ReadAllLines(file))
            {
                Dictionary<string, object> hub = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
                hub["Description"] = line;
                hubs.Add(new ManagementObject(new ManagementPath(@"root\cimv2:Win32_USBHub"), hub));
            }
            return hubs;
        }

        /// <summary>What tells an instance from another: its property values.</summary>
        internal static string Key(ManagementBaseObject instance)
        {
            List<string> values = new List<string>();
            foreach (KeyValuePair<string, object> value in instance.Values())
            {
                values.Add(value.Key + "=" + value.Value);
            }
            values.Sort(StringComparer.Ordinal);
            return string.Join("\n", values.ToArray());
        }

        private static string OperatingSystemName()
        {
            if (File.Exists("/etc/os-release"))
            {
                foreach (string line in File.ReadAllLines("/etc/os-release"))
                {
                    if (line.StartsWith("PRETTY_NAME="))
                    {
                        return line.Substring(12).Trim('"');
                    }
                }
            }
            return Environment.OSVersion.VersionString;
        }
    }
}
