namespace Soomla.Store.GK
{
	/// <summary>
	/// Starts the Soomla store with the game's packs once; the store's events report whether it is
	/// up and billing is supported.
	/// </summary>
	public class SoomlaManager
	{
		private static SoomlaManager instance;
		public bool initialized;
		public int billingSupported;
		private SoomlaEventHandler handler;

		public static SoomlaManager Instance
		{
			get { return instance ?? (instance = new SoomlaManager ()); }
		}

		public void Init ()
		{
			if (handler == null) {
				handler = new SoomlaEventHandler ();
				SoomlaStore.Initialize (new MuffinRushAssets ());
			}
		}
	}
}
