/*
 * Internal bridge contract whose only member creates the video SDK from configuration JSON.
 */
namespace DAP
{
	internal interface IDuVideoAdSDKBridge
	{
		void create(string configJson); 
	}
}
