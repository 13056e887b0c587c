/*
 * Internal bridge contract: create from configuration JSON, then load notifications by sid.
 */
namespace DAP
{
	internal interface IDuAdNetworkBridge
	{
		void Create (string configJson);

		void LoadNotification (int sid); 
	}
}
