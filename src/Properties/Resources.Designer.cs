using System.Resources;

namespace IB8SetupAutoExtract.Properties
{
    internal class Resources
    {
        private static readonly ResourceManager resourceManager =
            new ResourceManager("IB8SetupAutoExtract.Properties.Resources", typeof(Resources).Assembly);

        internal static byte[] IB8Setup
        {
            get
            {
                return (byte[])resourceManager.GetObject("IB8Setup");
            }
        }
    }
}
