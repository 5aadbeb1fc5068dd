/// <summary>
/// Response type that declares no fields of its own.
/// </summary>
public class LoginBillResponse_5026
{
}
