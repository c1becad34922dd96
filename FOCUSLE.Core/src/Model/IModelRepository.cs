namespace FOCUSLE.Model
{
    /// <summary>
    /// 設定ファイルの読み書き
    /// </summary>
    public interface IModelRepository<T>
    {
        /// <summary>
        /// ファイルを読み込む。ファイルが無い、または読めない時はfalse。objがnullなら作成する
        /// </summary>
        bool Load(ref T obj);

        /// <summary>
        /// Returns false instead of throwing when writing fails.
        /// </summary>
        bool Save(T obj);
    }
}
