// Stand-in for Ultimate Mobile's in-app billing (UM_InAppPurchaseManager) and the event of UnionAssets.FLE:
// no store is reached. Connecting succeeds at once; it answers unpaid: every purchase fails unless a test's
// own call of SetPurchasesSucceed(true) says otherwise. Both report to the listeners and static actions.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnionAssets.FLE;

namespace UnionAssets.FLE {
	public class CEvent {
		public string name;
		public object data;

		public CEvent(string name, object data){ this.name = name; this.data = data; }
	}
}

public class UM_InAppProduct {
	public string id;
}

public class UM_PurchaseResult {
	public bool isSuccess;
	public UM_InAppProduct product = new UM_InAppProduct();
}

public class UM_BillingConnectionResult {
	public bool isSuccess;
}

public class UM_InAppPurchaseManager : MonoBehaviour {

	public static event Action<UM_BillingConnectionResult> OnBillingConnectFinishedAction = delegate {};
	public static event Action<UM_PurchaseResult> OnPurchaseFlowFinishedAction = delegate {};

	Dictionary<string, Action<CEvent>> listeners = new Dictionary<string, Action<CEvent>>();
	bool purchasesSucceed;

	public void SetPurchasesSucceed(bool succeed){ purchasesSucceed = succeed; }

	public void addEventListener(string eventName, Action<CEvent> listener){
		Action<CEvent> registered;
		listeners.TryGetValue(eventName, out registered);
		listeners[eventName] = registered + listener;
	}

	void dispatch(string eventName, object data){
		Action<CEvent> registered;
		if (listeners.TryGetValue(eventName, out registered)){
			registered(new CEvent(eventName, data));
		}
	}

	public void Init(){
		Debug.Log("Billing: connect");
		UM_BillingConnectionResult result = new UM_BillingConnectionResult { isSuccess = true };
		dispatch("on_billing_connect_finished", result);
		OnBillingConnectFinishedAction(result);
	}

	public void Purchase(string productId){
		Debug.Log("Billing: purchase " + productId);
		UM_PurchaseResult result = new UM_PurchaseResult { isSuccess = purchasesSucceed };
		result.product.id = productId;
		dispatch("on_purchase_flow_finished", result);
		OnPurchaseFlowFinishedAction(result);
	}
}
