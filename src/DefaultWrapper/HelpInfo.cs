/*
 * Adapts a runtime help-info object to the IHelpInfo interface while also carrying the container
 * host it was created for. Text properties and Run pass straight through to the wrapped object,
 * and FileUrl turns its stored string into a Uri.
 */
using NetHelpInfo = OEMFDTContainer.Runtime.HelpInfo;
namespace LANLAVAN.BRAMENO.Fdt.DefaultWrapper
{
    using System;

    [CLSCompliant(false)]
    public class HelpInfo : IHelpInfo
    {
        private readonly IFdtContainerHost host;
        
        public HelpInfo(IFdtContainerHost host, NetHelpInfo runtimeFrameHelpInfo)
        {
            // The host is only stored and exposed through Host; no other member here uses it.
            this.host = host;
            RuntimeFrameHelpInfo = runtimeFrameHelpInfo;
        }

        public Uri FileUrl
        {
            // Parses on every read, so a null, relative or malformed string makes each access
            // throw from the Uri constructor.
            get { return new Uri(RuntimeFrameHelpInfo.FileUrl); }
        }

        public string Help
        {
            get { return RuntimeFrameHelpInfo.Help; }
        }

        public IFdtContainerHost Host
        {
            get { return host; }
        }

        public string Label
        {
            get { return RuntimeFrameHelpInfo.Label; }
        }

        public string Lcid
        {
            get { return RuntimeFrameHelpInfo.LCID; }
        }

        public string Parameters
        {
            get { return RuntimeFrameHelpInfo.Parameters; }
        }

        public NetHelpInfo RuntimeFrameHelpInfo
        {
            get;
            private set;
        }

        public void Run()
        {
            RuntimeFrameHelpInfo.Run();
        }
    }
}
