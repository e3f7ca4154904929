namespace Engine.Render
{
    /// <summary>
    /// Something the engine renders. GameApp holds one; nothing calls any member of it yet.
    /// </summary>
    public interface IRenderObj
    {
    }
}
