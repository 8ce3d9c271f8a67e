/*
 * Checks IPACallBack's purchase and restore against the Sdkbox IAP stub, which answers unpaid in
 * the next frame. The loading node shows while a call waits and hides on any answer. The success
 * callback runs only on onSuccess or on a completed restore, and those answers are raised by
 * invoking mainIAP's callbacks directly.
 */
using Sdkbox;
using Xunit;

public class StoreTests
{
    [Fact]
    public void PurchaseShowsLoadingUntilTheStoreAnswersAndPaysOnlyOnSuccess()
    {
        var scene = Scene.Start();
        IPACallBack store = IPACallBack.instance;
        bool bought = false;
        store.purchase("gem100", () => bought = true);
        Assert.True(store.loadingNode.activeSelf);

        // The stub's failure answer is delivered in IAP.Update, so this frame is what hides the
        // node.
        Scene.Frame(scene);
        Assert.False(store.loadingNode.activeSelf);
        Assert.False(bought);
        store.mainIAP.callbacks.onSuccess.Invoke(new Product { name = "gem100" });
        Assert.True(bought);

        bool canceledPaid = false;
        store.purchase("gem100", () => canceledPaid = true);
        Assert.True(store.loadingNode.activeSelf);
        store.mainIAP.callbacks.onCanceled.Invoke(new Product { name = "gem100" });
        Assert.False(store.loadingNode.activeSelf);
        Assert.False(canceledPaid);
    }

    [Fact]
    public void RestoreAsksTheStoreAndPaysOnlyOnCompletedRestore()
    {
        var scene = Scene.Start();
        IPACallBack store = IPACallBack.instance;
        bool restored = false;
        store.restore(() => restored = true);

        // Every answer of the store hides the loading node.
        Assert.True(store.loadingNode.activeSelf);
        Scene.Frame(scene);
        Assert.False(store.loadingNode.activeSelf);
        Assert.False(restored);

        store.mainIAP.callbacks.onRestoreComplete.Invoke(false, "");
        Assert.False(restored);
        store.mainIAP.callbacks.onRestoreComplete.Invoke(true, "");
        Assert.True(restored);
    }
}
