SHELL = /bin/bash
DLL = bin/SilverlightApplication2.Web.dll
FASTCGI = fastcgi-mono-server4 /applications=/:$(CURDIR) /socket=tcp:127.0.0.1:9000
NGINX = nginx -p $(CURDIR) -c nginx.conf

$(DLL): src/*.cs src/ServiceReference1/*.cs stubs/*.cs
	mkdir -p bin
	mcs -t:library -out:$@ -r:System.ServiceModel -r:System.Web -r:System.Xml.Linq $^

run: $(DLL)
	$(FASTCGI) & $(NGINX)

test: $(DLL)
	mcs -out:bin/Service1Test.exe -r:System.ServiceModel -r:$(DLL) tests/Service1Test.cs
	$(FASTCGI) & f=$$!; $(NGINX) & n=$$!; \
	timeout 60 bash -c 'for port in 9000 8080; do until echo > /dev/tcp/127.0.0.1/$$port; do sleep 1; done 2>/dev/null; done'; \
	mono bin/Service1Test.exe; r=$$?; kill $$f $$n; exit $$r

.PHONY: run test
