// The files' usings name these namespaces; nothing in them is used and the code base defines them nowhere.
namespace VmInformation { }
namespace VmStorage { }
namespace VmEvent { }
