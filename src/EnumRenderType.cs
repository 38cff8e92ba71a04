/// <summary>
/// DoesNotControl is 0, the default for an unset field.
/// </summary>
public enum EnumRenderType
{
    DoesNotControl,
    Flomt,
    Back
}
