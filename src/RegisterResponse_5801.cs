/// <summary>
/// Response type that declares no fields of its own.
/// </summary>
public class RegisterResponse_5801
{
}
