/*
 * Wraps a PBX configuration list entry, passing its guid and dictionary to PBXObject.
 */
namespace UnityEditor.XCodeEditor
{
	public class XCConfigurationList : PBXObject 
	{
		public XCConfigurationList( string guid, PBXDictionary dictionary ) : base( guid, dictionary )
		{
		}		
	}
}
