public interface IUIBasic {
    void Close();
}
