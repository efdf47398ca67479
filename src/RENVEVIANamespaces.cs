/// <summary>
/// The framework's namespaces; the framework's types live in the global namespace, these only have to exist for the files that import them.
/// </summary>
namespace RENVEVIA { }
namespace RENVEVIA.UI { }
namespace RENVEVIA.Data { }
namespace RENVEVIA.Tools { }
