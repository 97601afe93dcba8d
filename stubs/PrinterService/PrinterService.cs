// Stand-in for the Windows printer service "IXVEVO LaserJet Service": a Mono console program that
// hosts InitializationMessage at ipc://hpmon/Main.URI through the same HPServiceCommunicator.dll.
// Its printers are the subfolders of a devices folder: printer.xml holds the transport fields
// (PRINTER_INFORMATION_TRANSPORT_STRUCT), the other files are the printer's resources under their
// request paths. GET reads the file, PUT and POST write the body there, DELETE removes it; a missing
// file answers 404, a disconnected printer 904 (the call itself fails only for an unknown printer).
// Commands on standard input:
//   add <folder>  remove <port>  disconnect <port>  connect <port>
//   event <port> <EventType> <url> [resourceType]  quit
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Ipc;
using System.Runtime.Serialization.Formatters;
using System.Text;
using System.Threading;
using System.Xml.Serialization;
using HPServiceCommunicator;
using ServiceCommunicationObjects;

namespace PrinterServiceStandIn
{
    public class PrinterService
    {
        private class Printer
        {
            public string Folder;
            public PRINTER_INFORMATION_TRANSPORT_STRUCT Info;
        }

        private readonly List<Printer> _printers = new List<Printer>();
        private readonly Dictionary<string, ClientCallBackClass> _clients = new Dictionary<string, ClientCallBackClass>();
        private readonly List<string> _connectionClients = new List<string>();
        // device GUID -> client GUID -> subscribed event types
        private readonly Dictionary<string, Dictionary<string, ServiceCommunicator.EventTypes[]>> _subscriptions =
            new Dictionary<string, Dictionary<string, ServiceCommunicator.EventTypes[]>>();

        public static void Main(string[] args)
        {
            if (args.Length != 1 || !Directory.Exists(args[0]))
            {
                Console.Error.WriteLine("usage: PrinterService.exe <devices folder>");
                Environment.Exit(2);
            }
            new PrinterService().Run(args[0]);
        }

        private void Run(string devicesFolder)
        {
            foreach (string folder in Directory.GetDirectories(devicesFolder))
            {
                AddPrinter(folder);
            }

            BinaryServerFormatterSinkProvider server = new BinaryServerFormatterSinkProvider();
            server.TypeFilterLevel = TypeFilterLevel.Full;
            Hashtable properties = new Hashtable();
            properties["portName"] = "hpmon";
            ChannelServices.RegisterChannel(new IpcChannel(properties, new BinaryClientFormatterSinkProvider(), server), false);

            InitializationMessage im = new InitializationMessage();
            im.OnFirstRegisterEvent += Register;
            im.OnUnregisterEvent += delegate(string client, string url) { lock (this) { _clients.Remove(client); _connectionClients.Remove(client); } };
            im.ReturnDeviceListEvent += ReturnDeviceList;
            im.HttpGetRequestEvent += delegate(string guid, DeviceRequest request, ref DeviceResponse response, ref bool success) { success = Answer("GET", guid, request, out response); };
            im.HttpPutRequestEvent += delegate(string guid, DeviceRequest request, ref DeviceResponse response, ref bool success) { success = Answer("PUT", guid, request, out response); };
            im.HttpPostRequestEvent += delegate(string guid, DeviceRequest request, ref DeviceResponse response, ref bool success) { success = Answer("POST", guid, request, out response); };
            im.HttpDeleteRequestEvent += delegate(string guid, DeviceRequest request, ref DeviceResponse response, ref bool success) { success = Answer("DELETE", guid, request, out response); };
            im.HttpMultipleGetRequestsEvent += MultipleGet;
            im.ClientForcedEnumerationEvent += delegate { Notify(delegate(ClientCallBackClass c) { c.NotifyClientEnumerationAdd(); }); };
            im.ClientRegisterForEventsEvent += delegate(string dev, string client, ServiceCommunicator.EventTypes[] types, ref bool ok) { ok = Subscribe(dev, client, types, true); };
            im.ClientUpdateEventsForDeviceEvent += delegate(string dev, string client, ServiceCommunicator.EventTypes[] types, ref bool ok) { ok = Subscribe(dev, client, types, false); };
            im.ClientUnregisterForEventsEvent += delegate(string dev, string client, ref bool ok) { ok = Subscribe(dev, client, null, false); };
            im.ClientRegisterForConnectionChangeEventsEvent += delegate(string client) { lock (this) { _connectionClients.Remove(client); _connectionClients.Add(client); } };
            im.ClientUnregisterForConnectionChangeEventsEvent += delegate(string client) { lock (this) { _connectionClients.Remove(client); } };
            RemotingServices.Marshal(im, "Main.URI");

            Console.WriteLine("ready");
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                try
                {
                    if (!Command(line.Trim().Split(new char[] { ' ' }, 4, StringSplitOptions.RemoveEmptyEntries)))
                    {
                        return;
                    }
                    Console.WriteLine("ok");
                }
                catch (Exception e)
                {
                    Console.WriteLine("error: " + e.Message);
                }
            }
            // no more commands: keep serving until killed
            Thread.Sleep(Timeout.Infinite);
        }

        private bool Command(string[] words)
        {
            if (words.Length == 0)
            {
                return true;
            }
            switch (words[0])
            {
                case "add":
                    AddPrinter(words[1]);
                    Notify(delegate(ClientCallBackClass c) { c.NotifyClientEnumerationAdd(); });
                    break;
                case "remove":
                    Printer gone = Find(words[1]);
                    lock (this) { _printers.Remove(gone); }
                    Notify(delegate(ClientCallBackClass c) { c.NotifyClientEnumerationRemove(new string[] { gone.Info.GUID }); });
                    break;
                case "connect":
                case "disconnect":
                    Printer printer = Find(words[1]);
                    printer.Info.Connected = words[0] == "connect";
                    ServiceCommunicator.ConnectionState state = printer.Info.Connected ?
                        ServiceCommunicator.ConnectionState.Connected : ServiceCommunicator.ConnectionState.Disconnected;
                    foreach (KeyValuePair<string, ClientCallBackClass> client in Clients())
                    {
                        if (_connectionClients.Contains(client.Key))
                        {
                            client.Value.ConnectionChangeEventKick(printer.Info.GUID, state);
                        }
                    }
                    break;
                case "event":
                    Printer source = Find(words[1]);
                    ServiceCommunicator.EventTypes type = (ServiceCommunicator.EventTypes)Enum.Parse(typeof(ServiceCommunicator.EventTypes), words[2]);
                    string[] rest = words.Length > 3 ? words[3].Split(' ') : new string[0];
                    foreach (KeyValuePair<string, ClientCallBackClass> client in Clients())
                    {
                        ServiceCommunicator.EventTypes[] types;
                        Dictionary<string, ServiceCommunicator.EventTypes[]> subscribers;
                        lock (this)
                        {
                            if (!_subscriptions.TryGetValue(source.Info.GUID, out subscribers) || !subscribers.TryGetValue(client.Key, out types)
                                || Array.IndexOf(types, type) < 0)
                            {
                                continue;
                            }
                        }
                        EventingPacket packet = new EventingPacket(source.Info.GUID);
                        packet.StoreEventInfo(type, DateTime.Now.Ticks.ToString(), rest.Length > 0 ? rest[0] : null, rest.Length > 1 ? rest[1] : null);
                        client.Value.EventKick(packet);
                    }
                    break;
                case "quit":
                    Notify(delegate(ClientCallBackClass c) { c.NotifyClientServiceExiting(); });
                    return false;
                default:
                    throw new ArgumentException("unknown command " + words[0]);
            }
            return true;
        }

        private void AddPrinter(string folder)
        {
            using (Stream s = File.OpenRead(Path.Combine(folder, "printer.xml")))
            {
                Printer printer = new Printer();
                printer.Folder = Path.GetFullPath(folder);
                printer.Info = (PRINTER_INFORMATION_TRANSPORT_STRUCT)new XmlSerializer(typeof(PRINTER_INFORMATION_TRANSPORT_STRUCT)).Deserialize(s);
                lock (this) { _printers.Add(printer); }
            }
        }

        private Printer Find(string key)
        {
            lock (this)
            {
                Printer found = _printers.Find(delegate(Printer p) { return p.Info.szPortName == key || p.Info.GUID == key; });
                if (found == null)
                {
                    throw new ArgumentException("no printer " + key);
                }
                return found;
            }
        }

        private List<KeyValuePair<string, ClientCallBackClass>> Clients()
        {
            lock (this) { return new List<KeyValuePair<string, ClientCallBackClass>>(_clients); }
        }

        private void Notify(Action<ClientCallBackClass> call)
        {
            foreach (KeyValuePair<string, ClientCallBackClass> client in Clients())
            {
                try
                {
                    call(client.Value);
                }
                catch (Exception e)
                {
                    Console.WriteLine("client {0} unreachable: {1}", client.Key, e.Message);
                }
            }
        }

        private void Register(string client, string url)
        {
            ClientCallBackClass callBack = (ClientCallBackClass)Activator.GetObject(typeof(ClientCallBackClass), url);
            lock (this) { _clients[client] = callBack; }
            callBack.ConfirmWithClient();
        }

        private void ReturnDeviceList(ref ArrayList list, ref bool ok)
        {
            lock (this)
            {
                foreach (Printer p in _printers)
                {
                    list.Add(p.Info);
                }
                ok = _printers.Count > 0;
            }
        }

        private void MultipleGet(string guid, ArrayList requests, ref ArrayList responses, ref bool success)
        {
            success = true;
            if (responses == null)
            {
                responses = new ArrayList();
            }
            foreach (DeviceRequest request in requests)
            {
                DeviceResponse response;
                success &= Answer("GET", guid, request, out response);
                responses.Add(response);
            }
        }

        private bool Answer(string method, string guid, DeviceRequest request, out DeviceResponse response)
        {
            Printer printer;
            try
            {
                printer = Find(guid);
            }
            catch (ArgumentException)
            {
                response = new DeviceResponse(null, "404");
                return false;
            }
            if (!printer.Info.Connected)
            {
                response = new DeviceResponse(null, "904");
                return true;
            }

            string path = request.RequestUri;
            int query = path.IndexOf('?');
            if (query >= 0)
            {
                path = path.Substring(0, query);
            }
            string file = Path.Combine(printer.Folder, path.TrimStart('/').Replace('/', Path.DirectorySeparatorChar));
            lock (this)
            {
                switch (method)
                {
                    case "GET":
                        response = File.Exists(file) ? new DeviceResponse(File.ReadAllBytes(file), "200") : new DeviceResponse(null, "404");
                        break;
                    case "DELETE":
                        response = new DeviceResponse(null, File.Exists(file) ? "200" : "404");
                        File.Delete(file);
                        break;
                    default:
                        bool existed = File.Exists(file);
                        Directory.CreateDirectory(Path.GetDirectoryName(file));
                        File.WriteAllText(file, request.Body ?? "", new UTF8Encoding(false));
                        response = new DeviceResponse(null, existed || method == "PUT" ? "200" : "201", request.RequestUri);
                        break;
                }
            }
            Console.WriteLine("{0} {1} {2} -> {3}", method, printer.Info.szPortName, request.RequestUri, response.RawResponseCode);
            // the request reached the printer: its answer is in the response code
            return true;
        }

        private bool Subscribe(string dev, string client, ServiceCommunicator.EventTypes[] types, bool create)
        {
            lock (this)
            {
                Dictionary<string, ServiceCommunicator.EventTypes[]> subscribers;
                if (!_subscriptions.TryGetValue(dev, out subscribers))
                {
                    if (!create || !_printers.Exists(delegate(Printer p) { return p.Info.GUID == dev; }))
                    {
                        return false;
                    }
                    _subscriptions[dev] = subscribers = new Dictionary<string, ServiceCommunicator.EventTypes[]>();
                }
                if (!create && !subscribers.ContainsKey(client))
                {
                    return false;
                }
                if (types == null)
                {
                    subscribers.Remove(client);
                }
                else
                {
                    subscribers[client] = types;
                }
                return true;
            }
        }
    }
}
