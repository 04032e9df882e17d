/*
 * Two-method contract: ExecuteSuccess takes a string-keyed object dictionary, and ExecuteError
 * takes an AmazonException.
 */
using System.Collections.Generic;
namespace com.amazon.device.iap.cpt
{
	public interface IAmazonDelegator
	{
		void ExecuteSuccess(Dictionary<string, object> objDict);
	
		void ExecuteError(AmazonException e);
	}
}
