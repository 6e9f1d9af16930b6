/// <summary>
/// Base for purchase backends; OnPurchaseSucces passes a purchased id to the owning factory.
/// </summary>
public abstract class IAPBase {
	
	public IAPFactory factory;

	public abstract void OnAwake();

	public abstract void OnDestroy();

	public abstract void Purchase(string iapId);

	protected void OnPurchaseSucces(string iapId) {
		factory.OnPurchaseSuccess(iapId);
	}
}
