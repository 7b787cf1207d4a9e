namespace ZalveTec.Systems
{
    /// <summary>
    /// A component that works with the system of type T; the SystemManager hands that system in
    /// when the component's scene starts or when it is instantiated through the manager.
    /// </summary>
    public interface CBComponent<T> where T : CBSystem
    {
        void RegisterSystem(T System);
    }
}
