/*
 * Defines a do-nothing Twitter base. Each virtual method only calls EmptyMethod, and IsLoggedIn
 * always reports false, so subclasses override whatever they support.
 */
using System;
using UnityEngine;
using Prime31;

namespace DorbeBex
{		
		public class RRTwitter : DorbeBexBase
		{

				/// <summary>
				/// These are public delegate fields, not events, so any code can replace or invoke
				/// them.
				/// </summary>
				public Action<string> LoginSuccededEvent;
				public Action<string> LoginFailedEvent;
				public Action<object> RequestDidFinishEvent;
				public Action<string> RequestDidFailEvent;

				public RRTwitter()
				{
				}
		
				public virtual void Init (string consumerKey, string consumerSecret)
				{
						EmptyMethod();
				}

				public virtual void Login()
				{
						EmptyMethod();
				}

				public virtual void Logout ()
				{
						EmptyMethod();
				}

				public virtual bool IsLoggedIn ()
				{
						EmptyMethod();
						return false;	
				}

				public virtual void PerformGetRequest(string message)
				{
						EmptyMethod();
				}

				public virtual void PerformPostRequest(string message)
				{
						EmptyMethod();
				}

		}
}
