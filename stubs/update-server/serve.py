#!/usr/bin/env python3
"""Stand-in for the vendor's update server, which cannot be had.

At every start the program fetches from Settings.UpdateUrlMasterCatalog
  <ApplicationName>.<Market>.evdat.<ApplicationVersion>      the master catalog (MasterCatalog.LoadRemote)
  <ApplicationName>.<Market>.evprt.<ApplicationVersion>.zip  the template projects (ProjectTemplateRefresh.Refresh)
This script lays out a temporary folder with these two files, made from the project's own files
(src/Data/Catalog/MasterCatalog.<Market>.evdat and src/Data/Templates/*.evprj, zipped), and serves it
with python3's http.server at the setting's host, port and path. The names, the market and the URL
are read from the program's sources. Stop it with Ctrl+C (or kill); the folder is removed then.

Usage: python3 stubs/update-server/serve.py   (the setting's port is 80, which may need root)
"""
import functools, glob, http.server, os, re, shutil, signal, sys, tempfile, urllib.parse, zipfile

ROOT = os.path.join(os.path.dirname(os.path.abspath(__file__)), "..", "..", "src")


def source(path, pattern):
    with open(os.path.join(ROOT, path), encoding="utf-8") as f:
        return re.search(pattern, f.read()).group(1)


def getter(path, name):
    return source(path, name + r'\s*\{\s*get\s*\{\s*return "([^"]*)"')


def setting(name):
    return source("Properties/Settings.cs", r'DefaultSettingValueAttribute\("([^"]*)"\)\]\s*public string ' + name + r"\b")


name = getter("Prideno/App.xaml.cs", "ApplicationName")
catalog = getter("Prideno/App.xaml.cs", "CatalogFileExtension")
templates = getter("Prideno/App.xaml.cs", "ProjectTemplateArchiveFileInfix")
zip_extension = getter("Utility/Misc/CompressX.cs", "ZipFileExtension")
version = source("Prideno.csproj", r"<Version>([^<]+)</Version>")
version = ".".join((version.split(".") + ["0"] * 4)[:4])  # the assembly version has four parts
market = setting("Market")
url = urllib.parse.urlsplit(setting("UpdateUrlMasterCatalog"))
prefix = name + "." + market

signal.signal(signal.SIGTERM, lambda *args: sys.exit())  # a kill also removes the folder
folder = tempfile.mkdtemp(prefix="update-server-")
try:
    served = os.path.join(folder, *url.path.strip("/").split("/"))
    os.makedirs(served)
    shutil.copyfile(os.path.join(ROOT, "Data", "Catalog", "MasterCatalog." + market + catalog),
                    os.path.join(served, prefix + catalog + "." + version))
    with zipfile.ZipFile(os.path.join(served, prefix + templates + "." + version + zip_extension), "w", zipfile.ZIP_DEFLATED) as archive:
        for template in sorted(glob.glob(os.path.join(ROOT, "Data", "Templates", "*.evprj"))):
            archive.write(template, os.path.basename(template))
    for file in sorted(os.listdir(served)):
        print(urllib.parse.urljoin(url.geturl(), file), flush=True)
    handler = functools.partial(http.server.SimpleHTTPRequestHandler, directory=folder)
    with http.server.ThreadingHTTPServer((url.hostname, url.port or 80), handler) as server:
        server.serve_forever()
except KeyboardInterrupt:
    pass
finally:
    shutil.rmtree(folder)
