/*
 * Holds the printing pipe name and printing service name as shared constants.
 */
namespace ZensaRo.Option.Classes
{
    public static class SharedConsts
    {
        public const string PrintingPipeName = "idutils-printing-pipe-option";
        public const string PrintingServiceName = "RenlaVia.Print.Son";
    }
}
