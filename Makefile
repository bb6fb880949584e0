DBUS = $(shell pkg-config --libs dbus-sharp-2.0 dbus-sharp-glib-2.0)

all: DBusListener.exe

NDesk.DBus.dll: stubs/NDesk.DBus.cs
	mcs -target:library -out:$@ $(DBUS) $<

DBusListener.exe: NDesk.DBus.dll src/*.cs
	mcs -out:$@ -r:NDesk.DBus.dll $(DBUS) $(shell pkg-config --libs gtk-sharp-2.0) src/*.cs

Tests.dll: DBusListener.exe tests/*.cs
	mcs -target:library -out:$@ -r:DBusListener.exe -r:NDesk.DBus.dll $(DBUS) \
		$(shell pkg-config --libs nunit) tests/*.cs

check: Tests.dll
	dbus-run-session -- nunit-console -nologo Tests.dll

run: DBusListener.exe
	mono DBusListener.exe

clean:
	rm -f *.dll *.exe *.mdb TestResult.xml

.PHONY: all check run clean
