/*
 * Pairs a message string with a flag named Show.
 */
namespace CFP.Utils
{
    class CFPMessage
    {
        public bool Show { get; set; }

        public string Message { get; set; }
    }
}
