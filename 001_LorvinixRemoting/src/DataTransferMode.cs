/*
 * Names the transfer modes reported around mediator calls, with their callback.
 */
namespace Lorvinix.Remoting
{
	public enum DataTransferMode
	{
		None = 0,
		Read = 1,
		Write = 2,
		ReadWrite = Read | Write
	}

	public delegate void OnDataTransfer(DataTransferMode mode);
}
