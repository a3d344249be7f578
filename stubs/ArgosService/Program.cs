// STAND-IN: a local replacement for the Argos web service (contract DixServicePortType of the
// SOLLATRA library), for tests and the example. It serves on 127.0.0.1 only and answers just
// the operations ArgosConnector calls: getPlatformList and getXml. Every answer is computed from
// the folder it is given (one Argos XML document per platform, read anew on each request) and the
// request; the account it is started with is checked on every call.
//
// Usage: mono ArgosService.exe <username> <password> <folder> <port>
// The first line on stdout is the service address; it stops when its standard input closes.
using SOLLATRA.ArgosConnectorService;
using SOLLATRA.SeaTag.Argos.Schema;
using System;
using System.IO;
using System.Linq;
using System.ServiceModel;
using System.Threading.Tasks;
using System.Xml.Serialization;

namespace ArgosService
{
    internal static class Program
    {
        private static int Main(string[] args)
        {
            if (args.Length != 4)
            {
                Console.Error.WriteLine("usage: ArgosService.exe <username> <password> <folder> <port>");
                return 2;
            }

            var address = new Uri(string.Format("http://127.0.0.1:{0}/", int.Parse(args[3])));
            var host = new ServiceHost(new ArgosStandIn(args[0], args[1], args[2]), address);
            host.AddServiceEndpoint(typeof(DixServicePortType), new BasicHttpBinding() { MaxReceivedMessageSize = int.MaxValue }, "");
            host.Open();
            Console.WriteLine(address);

            Console.In.ReadToEnd();
            host.Close();
            return 0;
        }
    }

    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Multiple)]
    internal class ArgosStandIn : DixServicePortType
    {
        private readonly string _username;
        private readonly string _password;
        private readonly string _folder;
        private readonly XmlSerializer _serializer = new XmlSerializer(typeof(data));

        public ArgosStandIn(string username, string password, string folder)
        {
            _username = username;
            _password = password;
            _folder = folder;
        }

        public getPlatformListResponse getPlatformList(getPlatformListRequest request)
        {
            CheckAccount(request.platformListRequest.username, request.platformListRequest.password);

            // The programs of all documents, each listing its platforms without their passes.
            var programs = ReadFolder()
                .SelectMany(doc => doc.program)
                .GroupBy(prog => prog.programNumber)
                .Select(group => new program()
                {
                    programNumber = group.Key,
                    programNumberSpecified = true,
                    platform = group.SelectMany(prog => prog.platform)
                                    .Select(plat => new platform() { platformId = plat.platformId, platformModel = plat.platformModel })
                                    .ToArray()
                })
                .ToArray();

            return new getPlatformListResponse(Answer(new data() { version = "1.0", program = programs }));
        }

        public getXmlResponse getXml(getXmlRequest request)
        {
            xmlRequestType req = request.xmlRequest;
            CheckAccount(req.username, req.password);
            if (req.ItemElementName != ItemChoiceType.platformId || !(req.Item1 is int))
                throw Fault("This stand-in answers getXml for a platformId and nbDaysFromNow only");

            int platformId = int.Parse(req.Item);
            DateTime since = DateTime.UtcNow.AddDays(-(int)req.Item1);

            // The document of that platform, with only the passes whose first message falls within
            // the days asked for.
            var programs = ReadFolder()
                .SelectMany(doc => doc.program)
                .Where(prog => prog.platform.Any(plat => plat.platformId == platformId))
                .Select(prog => new program()
                {
                    programNumber = prog.programNumber,
                    programNumberSpecified = true,
                    platform = prog.platform.Where(plat => plat.platformId == platformId)
                                   .Select(plat => new platform()
                                   {
                                       platformId = plat.platformId,
                                       platformModel = plat.platformModel,
                                       satellitePass = (plat.satellitePass ?? new satellitePass[0])
                                            .Where(pass => pass.GetMinMsgDate().ToUniversalTime() >= since)
                                            .ToArray()
                                   })
                                   .ToArray()
                })
                .ToArray();

            if (programs.Length == 0)
                throw Fault(string.Format("Platform {0} is not in this account", platformId));

            return new getXmlResponse(Answer(new data() { version = "1.0", program = programs }));
        }

        private void CheckAccount(string username, string password)
        {
            if (username != _username || password != _password)
                throw Fault("Authentication failed: unknown username or wrong password");
        }

        private data[] ReadFolder()
        {
            return Directory.GetFiles(_folder, "*.xml").OrderBy(f => f).Select(file =>
            {
                using (var stream = File.OpenRead(file))
                {
                    return (data)_serializer.Deserialize(stream);
                }
            }).ToArray();
        }

        private stringResponseType Answer(data doc)
        {
            using (var writer = new StringWriter())
            {
                _serializer.Serialize(writer, doc);
                return new stringResponseType() { @return = writer.ToString() };
            }
        }

        /// <summary>
        /// The service's declared fault; its reason is the text the client reports.
        /// </summary>
        private static FaultException Fault(string reason)
        {
            return new FaultException<DixException>(new DixException(), new FaultReason(reason));
        }

        private static FaultException NotServed()
        {
            return Fault("This stand-in answers getPlatformList and getXml only");
        }

        /// <summary>
        /// The Argos service answers every operation of DixServicePortType. This stub answers only
        /// getPlatformList and getXml, synchronously. Every other call, including the async forms
        /// of those two, fails with a DixException fault.
        /// </summary>
        public getCsvResponse getCsv(getCsvRequest request) { throw NotServed(); }
        public Task<getCsvResponse> getCsvAsync(getCsvRequest request) { throw NotServed(); }
        public getStreamXmlResponse getStreamXml(getStreamXmlRequest request) { throw NotServed(); }
        public Task<getStreamXmlResponse> getStreamXmlAsync(getStreamXmlRequest request) { throw NotServed(); }
        public getKmlResponse getKml(getKmlRequest request) { throw NotServed(); }
        public Task<getKmlResponse> getKmlAsync(getKmlRequest request) { throw NotServed(); }
        public Task<getXmlResponse> getXmlAsync(getXmlRequest request) { throw NotServed(); }
        public getXsdResponse getXsd(getXsdRequest request) { throw NotServed(); }
        public Task<getXsdResponse> getXsdAsync(getXsdRequest request) { throw NotServed(); }
        public Task<getPlatformListResponse> getPlatformListAsync(getPlatformListRequest request) { throw NotServed(); }
        public getObsCsvResponse getObsCsv(getObsCsvRequest request) { throw NotServed(); }
        public Task<getObsCsvResponse> getObsCsvAsync(getObsCsvRequest request) { throw NotServed(); }
        public getObsCsvResponse getObsXml(getObsCsvRequest request) { throw NotServed(); }
        public Task<getObsCsvResponse> getObsXmlAsync(getObsCsvRequest request) { throw NotServed(); }
    }
}
