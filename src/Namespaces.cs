// Namespaces that the scripts import but that hold none of their classes.
namespace Logic { }
namespace DataModel { }
namespace TableConfig { }
namespace GameDefine { }
namespace Utility { }
namespace Robot.Com { }
namespace Veldarex.Stonego.Data { }
namespace Veldarex.Stonego.UI { }
