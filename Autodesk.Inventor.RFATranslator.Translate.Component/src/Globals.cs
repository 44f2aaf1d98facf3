global using global::System;
global using global::System.Collections.Generic;
global using global::System.IO;
global using global::System.Linq;
