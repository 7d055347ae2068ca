public interface IUIWndBase
{
    UILayer uiLayer { get; }

    void UIMgrShow();

    void UIMgrHide();
}
