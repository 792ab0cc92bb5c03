# Stand-in for the Haven core: prints what the launcher handed it.
import os
import sys

print("haven.desktop", *sys.argv[1:])
for name in ("HAVEN_NATIVE_CLIENT", "HAVEN_SKIP_NATIVE_BUILD", "PYTHONPATH", "PYTHONHOME"):
    print(f"{name}={os.environ.get(name, '')}")
print(f"cwd={os.getcwd()}")
